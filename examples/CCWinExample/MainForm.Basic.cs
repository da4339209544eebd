/*
 * Adds a demo button that opens a skinned form with a split container. The left panel stacks
 * labels, a text box, a date picker, a progress bar, a scroll bar and track bars from top to
 * bottom. The right panel holds a file-transfer list. Controls are wired to each other through
 * anonymous delegates: the date picker updates a label, the scroll bar drives the progress bar,
 * and each transfer row's buttons act on that row. One label and one transfer row are generated
 * for each value of their style enums, so adding an enum value adds a demo entry. The form is
 * handed to Open once it is fully built.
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
        /// 文字、输入、滚动条、滑块、进度条、日期、分隔容器与文件传输列表
        /// </summary>
        private void AddBasic()
        {
            AddButton("基本控件", "SkinLabel、SkinTextBox、SkinDateTimePicker、SkinHScrollBar、SkinTrackBar、SkinProgressBar、SkinSplitContainer 与文件传输列表", delegate
            {
                TalteNiaMain form = new TalteNiaMain();
                form.ClientSize = new Size(600, 420);
                SkinSplitContainer split = new SkinSplitContainer();
                split.Dock = DockStyle.Fill;
                form.Controls.Add(split);
                split.SplitterDistance = 280;

                FlowLayoutPanel left = new FlowLayoutPanel();
                left.Dock = DockStyle.Fill;
                left.FlowDirection = FlowDirection.TopDown;
                split.Panel1.Controls.Add(left);
                // One label is created for every ArtTextStyle value, each with its style name as
                // text.
                foreach (ArtTextStyle style in Enum.GetValues(typeof(ArtTextStyle)))
                {
                    SkinLabel label = new SkinLabel();
                    label.AutoSize = true;
                    label.ArtTextStyle = style;
                    label.BorderColor = Color.Orange;
                    label.Text = "SkinLabel " + style;
                    left.Controls.Add(label);
                }
                SkinTextBox textBox = new SkinTextBox();
                textBox.WaterText = "水印:请输入";
                left.Controls.Add(textBox);
                SkinDateTimePicker picker = new SkinDateTimePicker();
                Label picked = new Label();
                picked.AutoSize = true;
                // The picker reports the chosen value as a string, which is echoed into the label
                // below it.
                picker.SelectedValueChange += delegate(object sender, string value) { picked.Text = "选中:" + value; };
                left.Controls.Add(picker);
                left.Controls.Add(picked);
                SkinProgressBar progress = new SkinProgressBar();
                progress.Width = 200;
                progress.Value = 30;
                left.Controls.Add(progress);
                SkinHScrollBar scrollBar = new SkinHScrollBar();
                scrollBar.Width = 200;
                // The progress bar mirrors the scroll bar's position each time it changes.
                scrollBar.ValueChanged += delegate { progress.Value = scrollBar.Value; };
                left.Controls.Add(scrollBar);
                // Only the Saturation and Opacity styles are shown, each on its own track bar.
                foreach (HSLTrackBarStyle style in new HSLTrackBarStyle[] { HSLTrackBarStyle.Saturation, HSLTrackBarStyle.Opacity })
                {
                    SkinTrackBar trackBar = new SkinTrackBar();
                    trackBar.Width = 200;
                    trackBar.BaseColor = Color.SteelBlue;
                    trackBar.BarStyle = style;
                    left.Controls.Add(trackBar);
                }

                SkinFileTansfersContainer transfers = new SkinFileTansfersContainer();
                transfers.Dock = DockStyle.Fill;
                split.Panel2.Controls.Add(transfers);
                foreach (FileTransfersItemStyle style in Enum.GetValues(typeof(FileTransfersItemStyle)))
                {
                    // Each row receives a name, a file name, the application icon and a size of
                    // 1048576 bytes, with the enum value as the row style.
                    SkinFileTransfersItem item = transfers.AddItem(style.ToString(), "文件 " + style, style + ".zip", SystemIcons.Application.ToBitmap(), 1048576, style);
                    // For a style whose numeric value is 1, this gives 524288, half of the 1048576
                    // passed to AddItem.
                    item.TotalTransfersSize = 262144 * (1 + (int)style);
                    // The item is declared inside the loop, so each handler removes or restarts
                    // its own row rather than the last one created.
                    item.CancelButtonClick += delegate { transfers.RemoveItem(item); };
                    item.RefuseButtonClick += delegate { transfers.RemoveItem(item); };
                    // Save and Save As both switch the row to Receive and start it; neither asks
                    // for a location.
                    item.SaveButtonClick += delegate { item.Style = FileTransfersItemStyle.Receive; item.Start(); };
                    item.SaveToButtonClick += delegate { item.Style = FileTransfersItemStyle.Receive; item.Start(); };
                }
                Open(form);
            });
        }
    }
}
