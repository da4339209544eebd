/*
 * Opens the skinned date picker's calendar with a mouse press, clicks a day in it and checks the
 * result. The picker starts with text in year-month-day form, and the press drops down a private
 * MonthCalendar that must fill its drop-down and start on the text's date. The wanted day's cell
 * is found by scanning the calendar's hit tests every 2 px, and the click lands 4 px inside it.
 * The picked date must then become the picker's text, reach SelectedValueChange and close the
 * calendar.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    [Collection("Screen")]
    public class DateTimePickerTests
    {
        [Fact]
        public void APickedDateLandsInTheTextAndIsReported()
        {
            var picker = new SkinDateTimePicker { Text = "2024-05-03" };
            string reported = null;
            picker.SelectedValueChange += delegate(object sender, string value) { reported = value; };
            using (new Shown(picker))
            {
                Shown.Mouse(picker, "Down", 100, 10);
                Shown.Pump(100);
                // The calendar is a private field, read by reflection once the drop-down has been
                // pumped open.
                var calendar = (MonthCalendar)typeof(SkinDateTimePicker).GetField("calendar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(picker);
                Assert.True(calendar.Visible);
                // the drop-down holds the whole calendar, at the size its font gave it once shown
                Assert.Equal(new Rectangle(Point.Empty, calendar.Parent.ClientSize), calendar.Bounds);
                Assert.Equal(new DateTime(2024, 5, 3), calendar.SelectionStart);

                // click the 17th in the calendar that dropped down
                Point day = Point.Empty;
                // x + 4 is never 0, so a found point is never Empty, which ends both loops; if no
                // cell matches, the click goes to (0, 0).
                for (int y = 0; y < calendar.Height && day.IsEmpty; y += 2)
                    for (int x = 0; x < calendar.Width && day.IsEmpty; x += 2)
                    {
                        MonthCalendar.HitTestInfo hit = calendar.HitTest(x, y);
                        if (hit.HitArea == MonthCalendar.HitArea.Date && hit.Time == new DateTime(2024, 5, 17))
                            day = new Point(x + 4, y + 4);
                    }
                Shown.Click(calendar, day.X, day.Y);
                Shown.Pump(100);

                // The text keeps the year-month-day form, and the event reports the same string.
                Assert.Equal("2024-05-17", picker.Text);
                Assert.Equal("2024-05-17", reported);
                Assert.False(calendar.Visible);
            }
        }
    }
}
