/*
 * Checks the skinned file-transfer item and its container. Each style shows its own buttons: a
 * button's bounds come from the item's private Get…ButtonBounds method, its centre is clicked, and
 * only that button's event may fire. Other tests check drawing of the progress bar and file name
 * on a 300 px wide item, and call the progress timer's callback before, during and after the
 * item's life. The container's add, search and remove overloads are tested on three items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    [Collection("Screen")]
    public class FileTransfersTests
    {
        [Theory]
        [InlineData(FileTransfersItemStyle.Send, "Cancel")]
        [InlineData(FileTransfersItemStyle.Receive, "Cancel")]
        [InlineData(FileTransfersItemStyle.ReadyReceive, "Save")]
        [InlineData(FileTransfersItemStyle.ReadyReceive, "SaveTo")]
        [InlineData(FileTransfersItemStyle.ReadyReceive, "Refuse")]
        public void EachButtonRaisesItsEvent(FileTransfersItemStyle style, string button)
        {
            var item = new SkinFileTransfersItem { Style = style, Width = 300, FileSize = 100 };
            var raised = new List<string>();
            item.SaveButtonClick += delegate { raised.Add("Save"); };
            item.SaveToButtonClick += delegate { raised.Add("SaveTo"); };
            item.RefuseButtonClick += delegate { raised.Add("Refuse"); };
            item.CancelButtonClick += delegate { raised.Add("Cancel"); };
            using (new Shown(item))
            {
                // A width above zero shows the button exists in this style; the click lands at its
                // centre.
                var bounds = (Rectangle)Shown.Invoke(item, "Get" + button + "ButtonBounds");
                Assert.True(bounds.Width > 0);
                Shown.Click(item, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                // Exactly one event must fire: the one the row names.
                Assert.Equal(new[] { button }, raised);
            }
        }

        [Fact]
        public void ShowsTheFileNameAndTheProgress()
        {
            var item = new SkinFileTransfersItem { Width = 300, FileName = "IIIIIIIIIIII", FileSize = 1000, ForeColor = Color.Black };
            // A total above FileSize is held at FileSize, so 2000 reads back as 1000.
            item.TotalTransfersSize = 2000;
            Assert.Equal(1000, item.TotalTransfersSize);
            // 250 of 1000 fills a quarter of the bar.
            item.TotalTransfersSize = 250;
            using (Bitmap image = Shown.Draw(item))
            {
                Color done = image.GetPixel(40, 52), left = image.GetPixel(220, 52);
                Assert.True(done.B > done.R + 15 && left.B == left.R, done + " " + left);   // bar colour up to a quarter, grey track after
                bool name = false;
                // Some pixel along y 30, from x 43 to 79, must be dark where the file name is
                // drawn in black.
                for (int x = 43; x < 80; x++)
                    name |= image.GetPixel(x, 30).GetBrightness() < 0.3f;
                Assert.True(name);
            }
        }

        // The progress timer ticks on a thread-pool thread, where a throw would end the program.
        [Fact]
        public void TheProgressTimerTicksBeforeTheWindowExistsAndAfterDispose()
        {
            var item = new SkinFileTransfersItem();
            // The callback takes a state object, passed as null; before the window exists, while
            // it is shown and after disposal, it must return without throwing.
            Shown.Invoke(item, "Timer_Callback", (object)null);
            using (new Shown(item))
                Shown.Invoke(item, "Timer_Callback", (object)null);
            Shown.Invoke(item, "Timer_Callback", (object)null);
        }

        [Fact]
        public void TheContainerAddsFindsAndRemovesItems()
        {
            var list = new SkinFileTansfersContainer();
            SkinFileTransfersItem a = list.AddItem("a", "A", "a.txt", null, 10, FileTransfersItemStyle.Send);
            SkinFileTransfersItem b = list.AddItem("b", "B", "b.txt", null, 20, FileTransfersItemStyle.Receive);
            // c is added through the overload without the first argument.
            SkinFileTransfersItem c = list.AddItem("C", "c.txt", null, 30, FileTransfersItemStyle.ReadyReceive);
            Assert.Same(b, list.Search("b"));
            // Only c has FileSize above 15 together with the ReadyReceive style.
            Assert.Same(c, list.Search(i => i.FileSize > 15 && i.Style == FileTransfersItemStyle.ReadyReceive));
            Assert.Null(list.Search("x"));
            // A new item gets the container's FileTransfersItemText.
            Assert.Equal(list.FileTransfersItemText, c.FileTransfersText);
            // Removal by key and then by predicate leaves only b, which is then removed as the
            // item itself.
            list.RemoveItem("a");
            list.RemoveItem(i => i.FileName == "c.txt");
            Assert.Equal(new object[] { b }, list.Controls.Cast<object>());
            list.RemoveItem(b);
            Assert.Equal(0, list.Controls.Count);
        }
    }
}
