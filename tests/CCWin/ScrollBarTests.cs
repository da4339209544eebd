using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    // SkinHScrollBar, 150 x 17, default theme: arrows 1..17 and 133..149; the thumb (22 px) starts at x = 18 for Minimum and at
    // x = 110 for Maximum, so 93 thumb positions stand for the values 0..100.
    [Collection("Screen")]
    public class ScrollBarTests
    {
        [Theory]
        [InlineData(5, 49)]     // left arrow: SmallChange back
        [InlineData(145, 51)]   // right arrow
        [InlineData(30, 40)]    // track before the thumb: LargeChange back
        [InlineData(120, 60)]   // track after the thumb
        public void ClickingArrowsAndTrackStepsTheValue(int x, int expected)
        {
            var bar = new SkinHScrollBar { Value = 50 };
            int changes = 0;
            bar.ValueChanged += delegate { changes++; };
            using (new Shown(bar))
            {
                Shown.Click(bar, x, 8);
                Assert.Equal(expected, bar.Value);
                Assert.Equal(1, changes);
            }
        }

        [Theory]
        [InlineData(0, 29, 92, 100)]
        [InlineData(0, 29, 46, 50)]
        [InlineData(100, 121, -92, 0)]
        [InlineData(50, 75, 23, 75)]
        [InlineData(0, 29, 300, 0)]     // past the end of the bar: ignored
        public void DraggingTheThumbMapsItsPositionToTheValue(int value, int grabX, int dx, int expected)
        {
            var bar = new SkinHScrollBar { Value = value };
            using (new Shown(bar))
            {
                Shown.Mouse(bar, "Down", grabX, 8);
                Shown.Mouse(bar, "Move", grabX + dx, 8);
                Shown.Mouse(bar, "Up", grabX + dx, 8);
                Assert.Equal(expected, bar.Value);
            }
        }

        [Fact]
        public void HoldingAnArrowRepeatsUntilReleased()
        {
            var bar = new SkinHScrollBar();
            using (new Shown(bar))
            {
                Shown.Mouse(bar, "Down", 145, 8);
                Assert.Equal(1, bar.Value);
                Shown.Pump(700);
                Shown.Mouse(bar, "Up", 145, 8);
                int held = bar.Value;
                Assert.True(held > 3, "value after holding: " + held);
                Shown.Pump(150);
                Assert.Equal(held, bar.Value);
            }
        }
    }
}
