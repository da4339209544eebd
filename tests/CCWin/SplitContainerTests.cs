/*
 * Shows a 300 x 200 SkinSplitContainer with the splitter at 120 and clicks the collapse button on
 * the splitter. The chosen panel must collapse, the same button must restore the previous
 * distance, and CollapseClick must count each click.
 */
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    [Collection("Screen")]
    public class SplitContainerTests
    {
        [Theory]
        [InlineData(CollapsePanel.Panel1, 0)]
        [InlineData(CollapsePanel.Panel2, 296)]
        public void TheButtonCollapsesAndExpandsTheChosenPanel(CollapsePanel panel, int collapsed)
        {
            var split = new SkinSplitContainer { Size = new Size(300, 200), CollapsePanel = panel };
            split.SplitterDistance = 120;
            int clicks = 0;
            split.CollapseClick += delegate { clicks++; };
            using (new Shown(split))
            {
                // x 122 lies on the splitter at 120. Panel1 collapses to distance 0 and Panel2 to
                // 296, and the next click at collapsed + 2 finds the button at its new place.
                Shown.Click(split, 122, 100);
                Assert.Equal(collapsed, split.SplitterDistance);
                Shown.Click(split, collapsed + 2, 100);
                Assert.Equal(120, split.SplitterDistance);
                Assert.Equal(2, clicks);
            }
        }

        [Fact]
        public void APanelCollapsedInCodeIsExpandedByTheButton()
        {
            var split = new SkinSplitContainer { Size = new Size(300, 200) };
            split.SplitterDistance = 120;
            using (new Shown(split))
            {
                split.Collapse();
                Assert.Equal(0, split.SplitterDistance);
                // A collapse made in code moves the splitter to 0, so the button is clicked at x
                // 2, and the click restores the distance of 120.
                Shown.Click(split, 2, 100);
                Assert.Equal(120, split.SplitterDistance);
            }
        }
    }
}
