using System;
using System.Collections.Generic;
using GlobalParams;
using M_Model;
using RecognizeMoney;
using Xunit;

namespace Tests.RecognizeMoney
{
    public class HelpFormTwoTests
    {
        // The window the settings describe is looked for through user32; here there is none, so after six failed reads
        // (one every FormTimeRead ms) the recogniser reports 0.
        [Fact]
        public void ReportsZeroWhenTheWindowIsNotFound()
        {
            Recognisers.Set("_FormclassName", "TPosMainForm");
            Recognisers.Set("_FormCindex", "3");
            long elapsed;
            Assert.Equal(0m, Recognisers.FirstAmount(new HelpFormTwo(), 6 * GlobalStatic.FormTimeRead + 3000, out elapsed));
            Assert.True(elapsed >= 6 * GlobalStatic.FormTimeRead - 100, "0 came after " + elapsed + " ms");
        }

        // Stopped and started again, it reads again.
        [Fact]
        public void ReadsAgainAfterARestart()
        {
            var recogniser = new HelpFormTwo();
            recogniser.StartService();
            recogniser.StopService();
            long elapsed;
            Assert.Equal(0m, Recognisers.FirstAmount(recogniser, 6 * GlobalStatic.FormTimeRead + 3000, out elapsed));
        }

        [Fact]
        public void FindTextSearchesWindowTextsOnlyForAWindowText()
        {
            List<object> list;
            Assert.True(new HelpFormTwo().FindText(new M_WindowText { FindText = "36.80 合计", ExtendedOr = true }, out list));
            Assert.Empty(list);
            Assert.False(new HelpFormTwo().FindText("36.80", out list));
            Assert.Null(list);
        }
    }
}
