using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    // The chat list and the chat box under Xvfb; mouse events go through the controls' protected handlers, as WinForms calls them.
    public class ChatTests
    {
        static void Mouse(Control control, string handler, MouseButtons button, int x, int y, int clicks = 1)
        {
            control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null)
                .Invoke(control, new object[] { new MouseEventArgs(button, clicks, x, y, 0) });
        }

        static ChatListItem Group(string text, int count)
        {
            var item = new ChatListItem(text);
            for (int i = 0; i < count; i++)
                item.SubItems.Add(new ChatListSubItem(text + i));
            return item;
        }

        [Fact]
        public void ItemCollectionSetsOwnerRejectsNullAndDuplicatesAndKeepsOrder()
        {
            var list = new ChatListBox();
            ChatListItem a = Group("a", 0), b = Group("b", 0), c = Group("c", 0), d = Group("d", 0);
            list.Items.Add(a);
            list.Items.Add(a);
            list.Items.AddRange(new[] { c, a, d });
            list.Items.Insert(1, b);
            Assert.Equal(new[] { a, b, c, d }, list.Items.Cast<ChatListItem>());
            Assert.Same(list, b.OwnerChatListBox);
            Assert.Throws<ArgumentNullException>(() => list.Items.Add(null));
            Assert.Throws<IndexOutOfRangeException>(() => list.Items.Insert(5, Group("e", 0)));
            Assert.Throws<ArgumentException>(() => ((IList)list.Items).Add("not an item"));
            list.Items.Remove(b);
            list.Items.RemoveAt(0);
            Assert.Equal(new[] { c, d }, list.Items.Cast<ChatListItem>());
            Assert.Throws<IndexOutOfRangeException>(() => list.Items.RemoveAt(2));
            Assert.False(list.Items.Contains(a));
            list.Items.Clear();
            Assert.Equal(0, list.Items.Count);
            Assert.Equal(-1, list.Items.IndexOf(c));
        }

        [Fact]
        public void ChatListExpandsOnClickAndRaisesHoverClickAndDoubleClickWithTheSubItem()
        {
            using (var form = new Form { ClientSize = new Size(200, 300) })
            {
                var list = new ChatListBox { Dock = DockStyle.Fill };
                ChatListItem first = Group("first", 3), second = Group("second", 2);
                list.Items.Add(first);
                list.Items.Add(second);
                form.Controls.Add(list);
                ChatListSubItem clicked = null, doubleClicked = null, hovered = null;
                list.ClickSubItem += (s, e) => clicked = e.SelectSubItem;
                list.DoubleClickSubItem += (s, e) => doubleClicked = e.SelectSubItem;
                list.MouseEnterSubItem += (s, e) => hovered = e.MouseOnSubItem;
                form.Show();
                Application.DoEvents();

                // Closed groups: the second header is the second row.
                Mouse(list, "OnMouseClick", MouseButtons.Left, 50, 30);
                Assert.True(second.IsOpen);
                Mouse(list, "OnMouseClick", MouseButtons.Left, 50, 10);
                Assert.True(first.IsOpen);
                // Header 25 px, rows 40 px: y 25+40+10 is the first group's second sub-item.
                Mouse(list, "OnMouseMove", MouseButtons.None, 50, 75);
                Assert.Same(first.SubItems[1], hovered);
                Mouse(list, "OnMouseClick", MouseButtons.Left, 50, 75);
                Assert.Same(first.SubItems[1], clicked);
                Assert.Same(clicked, list.SelectSubItem);
                Mouse(list, "OnMouseDoubleClick", MouseButtons.Left, 50, 75, 2);
                Assert.Same(first.SubItems[1], doubleClicked);
                using (var shot = new Bitmap(list.Width, list.Height))
                {
                    list.DrawToBitmap(shot, new Rectangle(Point.Empty, list.Size));
                    Assert.Equal(Color.LightSkyBlue.ToArgb(), shot.GetPixel(150, 75).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), shot.GetPixel(150, 115).ToArgb());
                }
                // The second group's sub-items follow the first group's three rows.
                Mouse(list, "OnMouseClick", MouseButtons.Left, 50, 25 + 120 + 25 + 50);
                Assert.Same(second.SubItems[1], clicked);
                Mouse(list, "OnMouseClick", MouseButtons.Left, 50, 10);
                Assert.False(first.IsOpen);
                Mouse(list, "OnMouseClick", MouseButtons.Left, 50, 25 + 25 + 10);
                Assert.Same(second.SubItems[0], clicked);
                form.Close();
            }
        }

        [Fact]
        public void ChatListScrollsWhenItsRowsDoNotFit()
        {
            using (var form = new Form { ClientSize = new Size(200, 150) })
            {
                var list = new ChatListBox { Dock = DockStyle.Fill };
                ChatListItem group = Group("g", 10);
                group.IsOpen = true;
                list.Items.Add(group);
                form.Controls.Add(list);
                ChatListSubItem clicked = null;
                list.ClickSubItem += (s, e) => clicked = e.SelectSubItem;
                form.Show();
                list.Refresh();
                Application.DoEvents();
                Assert.Equal(25 + 10 * 40, list.AutoScrollMinSize.Height);
                Assert.True(list.VerticalScroll.Visible);
                list.AutoScrollPosition = new Point(0, 200);
                Application.DoEvents();
                Assert.Equal(-200, list.AutoScrollPosition.Y);
                Mouse(list, "OnMouseClick", MouseButtons.Left, 50, 10);
                Assert.Same(group.SubItems[4], clicked);
                form.Close();
            }
        }

        static SkinChatRichTextBox Box()
        {
            var box = new SkinChatRichTextBox { Size = new Size(300, 200) };
            IntPtr handle = box.Handle;
            return box;
        }

        [Fact]
        public void ChatBoxAppendsTextWithFontAndColourAndPassesItsContentOn()
        {
            using (SkinChatRichTextBox output = Box(), input = Box())
            using (var bold = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
            {
                output.AppendRichText("Tom: ", bold, Color.Red);
                output.AppendRtf(@"{\rtf1\ansi hello}");
                Assert.Equal("Tom: hello", output.Text);
                output.Select(1, 2);
                Assert.Equal(Color.Red.ToArgb(), output.SelectionColor.ToArgb());
                Assert.True(output.SelectionFont.Bold);

                input.ForeColor = Color.Blue;
                input.AppendText("how are you");
                ChatBoxContent content = input.GetContent();
                Assert.Equal("how are you", content.Text);
                Assert.Equal(Color.Blue, content.Color);
                Assert.Empty(content.PicturePositions);
                output.AppendChatBoxContent(content);
                Assert.Equal("Tom: hellohow are you", output.Text);
                output.Select(12, 3);
                Assert.Equal(Color.Blue.ToArgb(), output.SelectionColor.ToArgb());
                output.Clear();
                Assert.Equal("", output.Text);
            }
        }

        [Fact]
        public void InsertLinkPutsTheTextAtThePositionAndTheCaretAfterIt()
        {
            using (SkinChatRichTextBox box = Box())
            {
                box.AppendText("see  now");
                box.InsertLink("http://localhost/", 4);
                Assert.Equal("see http://localhost/ now", box.Text);
                Assert.Equal(21, box.SelectionStart);
                Assert.Equal(0, box.SelectionLength);
                Assert.Throws<ArgumentOutOfRangeException>(() => box.InsertLink("x", 100));
            }
        }

        [Theory]
        [InlineData(ChatBoxContextMenuMode.ForInput, false, "粘贴(&V)|插入图片(&I)")]
        [InlineData(ChatBoxContextMenuMode.ForInput, true, "复制(&C)|粘贴(&V)|插入图片(&I)")]
        [InlineData(ChatBoxContextMenuMode.ForOutput, false, "清空")]
        [InlineData(ChatBoxContextMenuMode.ForOutput, true, "复制(&C)")]
        [InlineData(ChatBoxContextMenuMode.None, false, null)]
        public void RightClickChoosesTheMenuOfTheModeAndTheSelection(ChatBoxContextMenuMode mode, bool selected, string items)
        {
            using (SkinChatRichTextBox box = Box())
            {
                box.ContextMenuMode = mode;
                box.AppendText("some text");
                box.Select(0, selected ? 4 : 0);
                Mouse(box, "OnMouseDown", MouseButtons.Right, 2, 2);
                Assert.Equal(items, box.ContextMenuStrip == null ? null : string.Join("|", box.ContextMenuStrip.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text)));
            }
        }

        [Fact]
        public void MenuItemsDoWhatTheirCaptionsSay()
        {
            using (SkinChatRichTextBox input = Box(), output = Box())
            {
                Mouse(input, "OnMouseDown", MouseButtons.Right, 2, 2);
                Clipboard.SetText("pasted");
                input.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "粘贴(&V)").PerformClick();
                Assert.Equal("pasted", input.Text);

                output.ContextMenuMode = ChatBoxContextMenuMode.ForOutput;
                output.AppendText("old messages");
                Mouse(output, "OnMouseDown", MouseButtons.Right, 2, 2);
                output.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "清空").PerformClick();
                Assert.Equal("", output.Text);
            }
        }

        [Fact]
        public void DroppingFilesRaisesFileOrFolderDragDrop()
        {
            using (SkinChatRichTextBox box = Box())
            {
                string[] dropped = null;
                box.FileOrFolderDragDrop += files => dropped = files;
                var data = new DataObject(DataFormats.FileDrop, new[] { "/tmp/a.txt", "/tmp/b" });
                box.GetType().GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(box, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                Assert.Equal(new[] { "/tmp/a.txt", "/tmp/b" }, dropped);
            }
        }
    }
}
