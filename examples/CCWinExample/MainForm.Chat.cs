/*
 * Adds two demo buttons: a friend list and a chat box. The friend list is filled with three groups
 * of six friends, and double-clicking a friend opens OpenChat for that name. OpenChat builds a
 * window with a read-only output box, a send button and an input box that accepts dropped files as
 * links. Send copies the input content into the output under a name and time header, then clears
 * the input. A greeting line with a sample link is written once the chat window is first shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinControl;

namespace CCWinExample
{
    public partial class MainForm
    {
        /// <summary>
        /// 好友列表与聊天框
        /// </summary>
        private void AddChat()
        {
            AddButton("ChatListBox", "好友列表:单击分组展开或收起,双击好友打开聊天框", delegate
            {
                TalteNiaMain form = new TalteNiaMain();
                form.ClientSize = new Size(220, 360);
                ChatListBox list = new ChatListBox();
                list.Dock = DockStyle.Fill;
                for (int i = 1; i <= 3; i++)
                {
                    ChatListItem item = new ChatListItem("分组 " + i);
                    for (int j = 1; j <= 6; j++)
                        item.SubItems.Add(new ChatListSubItem("好友 " + i + "-" + j));
                    list.Items.Add(item);
                }
                // The chat window title line uses the friend's DisplayName.
                list.DoubleClickSubItem += delegate(object sender, ChatListClickEventArgs e) { OpenChat(e.SelectSubItem.DisplayName); };
                form.Controls.Add(list);
                Open(form);
            });
            AddButton("SkinChatRichTextBox", "聊天框:输入框的内容发送到消息记录;拖入文件插入文件链接", delegate { OpenChat("聊天"); });
        }

        private void OpenChat(string name)
        {
            TalteNiaMain form = new TalteNiaMain();
            form.ClientSize = new Size(400, 320);
            SkinChatRichTextBox output = new SkinChatRichTextBox();
            output.Dock = DockStyle.Fill;
            output.ReadOnly = true;
            // The output box uses the output context menu and is read-only, so messages reach it
            // only through the send handler.
            output.ContextMenuMode = ChatBoxContextMenuMode.ForOutput;
            SkinChatRichTextBox input = new SkinChatRichTextBox();
            input.Dock = DockStyle.Bottom;
            input.Height = 80;
            input.AllowDrop = true;
            // Each dropped path becomes a file URI link followed by a space, so consecutive links
            // stay separated.
            input.FileOrFolderDragDrop += delegate(string[] files)
            {
                foreach (string file in files)
                    input.InsertLink(new Uri(file).AbsoluteUri + " ");
            };
            SkinButton send = new SkinButton();
            send.Text = "发送";
            send.Dock = DockStyle.Bottom;
            send.Click += delegate
            {
                // The header goes in first in sea green, then the input's content, then a newline;
                // the input is cleared only after it has been copied.
                output.AppendRichText(name + "  " + DateTime.Now.ToLongTimeString() + "\n", null, Color.SeaGreen);
                output.AppendChatBoxContent(input.GetContent());
                output.AppendText("\n");
                input.Clear();
            };
            form.Controls.Add(output);
            form.Controls.Add(send);
            // Docking is laid out from the last-added control backwards, so the input takes the
            // bottom edge, the send button sits above it, and the output fills the rest.
            form.Controls.Add(input);
            form.Shown += delegate
            {
                output.AppendRichText("与 " + name + " 聊天,示例链接:", new Font(output.Font, FontStyle.Bold), Color.Gray);
                // The link is inserted at the current end of the text, right after the greeting.
                output.InsertLink("http://localhost/", output.TextLength);
                output.AppendText("\n");
            };
            Open(form);
        }
    }
}
