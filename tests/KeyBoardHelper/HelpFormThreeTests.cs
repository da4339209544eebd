/*
 * With a window class name and child index that match no open window, Read returns empty text and
 * leaves handerControl at IntPtr.Zero.
 */
using System;
using KeyBoardHelper;
using Tests.RecognizeMoney;
using Xunit;

namespace Tests.KeyBoardHelper
{
    public class HelpFormThreeTests
    {
        [Fact]
        public void ReadGivesEmptyTextWhenTheWindowIsNotFound()
        {
            Recognisers.Set("_FormclassName_Read", "TPosMainForm");
            Recognisers.Set("_FormCindex_Read", "3");
            Assert.Equal("", HelpFormThree.Read());
            Assert.Equal(IntPtr.Zero, HelpFormThree.handerControl);
        }
    }
}
