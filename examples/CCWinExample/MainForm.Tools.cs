/*
 * Builds the tool demos: a screen capture dialog, a soft keyboard that types into a text box, and
 * a "Panels" window. That window groups the colour pickers, a non-client panel, a push panel,
 * skinned menu and tool strips, three animated spinners and a rounded button. Every button is
 * added through MainForm.AddButton, so it lands in the shared flow panel after the buttons added
 * before AddTools runs. The capture result is written to the resultLabel that MainForm creates
 * before calling AddTools.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWinExample
{
    public partial class MainForm
    {
        // 截图、软键盘,以及一个放着颜色框、选色面板、NC 面板、抽屉面板、皮肤工具栏/菜单、转轮与圆角控件的窗体
        private void AddTools()
        {
            // ShowDialog blocks until the capture form closes, and its DialogResult is shown as
            // text (for example "OK" or "Cancel").
            AddButton("FrmCapture", "截图:单击开始,拖出选区,工具栏上画图、撤销、保存、钉住、完成或取消", delegate
            {
                FrmCapture capture = new FrmCapture();
                resultLabel.Text = capture.ShowDialog().ToString();
                // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
                // disposed here once the result has been read.
                capture.Dispose();
            });
            AddButton("PassKey", "软键盘,输入到下面的文本框", delegate
            {
                TextBox text = new TextBox();
                text.Width = 140;
                // Each click adds another text box to the end of the flow panel, and each one gets
                // its own keyboard.
                panel.Controls.Add(text);
                // The text box's own point (0, Height) is its bottom-left corner; converted to
                // screen coordinates, it opens the keyboard just below the box.
                Point p = text.PointToScreen(new Point(0, text.Height));
                // Show(this) makes the main form the keyboard's owner without blocking it, so
                // several keyboards can be open at once.
                new PassKey(p.X, p.Y, text).Show(this);
            });
            AddButton("Panels", "颜色框、选色面板、NC 面板、抽屉面板、工具栏、转轮、圆角", delegate { ShowPanels(); });
        }

        private void ShowPanels()
        {
            Form form = new Form();
            form.Text = "Panels";
            form.ClientSize = new Size(590, 400);
            form.StartPosition = FormStartPosition.CenterScreen;
            // One renderer instance is shared by the menu strip and the tool strip, so both draw
            // in the same style.
            ProfessionalToolStripRendererEx renderer = new ProfessionalToolStripRendererEx();
            MenuStrip menu = new MenuStrip();
            menu.Renderer = renderer;
            ToolStripMenuItem file = new ToolStripMenuItem("文件");
            file.DropDownItems.Add("打开");
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(new ToolStripMenuItem("自动保存") { Checked = true });
            menu.Items.Add(file);
            ToolStrip tools = new ToolStrip();
            tools.Renderer = renderer;
            tools.Items.Add(new ToolStripButton("按钮"));
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add(new ToolStripSplitButton("分离", null, new ToolStripMenuItem("一"), new ToolStripMenuItem("二")));

            // Both colour pickers write into this one label, so it shows whichever picker changed
            // last.
            Label picked = new Label { Location = new Point(10, 100), AutoSize = true };
            ColorBox colorBox = new ColorBox { Location = new Point(10, 60) };
            colorBox.ColorChanged += delegate(object s, ColorChangedEventArgs e) { picked.Text = "ColorBox: " + e.Color; };
            SkinColorSelectPanel select = new SkinColorSelectPanel { Location = new Point(10, 125), Size = new Size(240, 100) };
            select.SelectedColorChanged += delegate { picked.Text = "SkinColorSelectPanel: " + select.SelectedColor; };

            // Radius sets the panel's rounded corners and BorderWidth its border; the child label
            // is placed inside it at (10, 10).
            NCPanel nc = new NCPanel { Location = new Point(10, 240), Size = new Size(240, 140), BackColor = Color.LightSteelBlue, Radius = 10, BorderWidth = 4 };
            nc.Controls.Add(new Label { Text = "NCPanel", Location = new Point(10, 10), AutoSize = true });

            SkinPushPanel push = new SkinPushPanel { Location = new Point(300, 60), Size = new Size(160, 320), BorderStyle = BorderStyle.FixedSingle };
            // Each name becomes one PushPanelItem with its own content label, added in the order
            // of the array.
            foreach (string name in new[] { "我的好友", "同事", "陌生人" })
            {
                PushPanelItem item = new PushPanelItem { Text = name };
                item.Controls.Add(new Label { Text = name + " 的内容", Location = new Point(8, 34), AutoSize = true });
                push.Controls.Add(item);
            }

            // 三种转轮,每 100 毫秒转 30 度
            PictureBox spinner = new PictureBox { Location = new Point(475, 60), Size = new Size(100, 300) };
            // The three Paint painters and the Tick handler capture this one local, so each tick
            // changes the angle they all draw with.
            float angle = 0;
            // Spoke i gets alpha 255 - 20 * i, so spoke 0 is opaque (255) and spoke 11 is faint
            // (35), which makes a fading tail.
            Color[] spokes = new Color[12];
            for (int i = 0; i < spokes.Length; i++)
                spokes[i] = Color.FromArgb(255 - i * 20, Color.SteelBlue);
            // The three spinners are stacked in the 100 x 300 picture box, each in its own 100 x
            // 100 square, at y = 0, 100 and 200.
            spinner.Paint += delegate(object s, PaintEventArgs e)
            {
                RollingBarPainter.RenderDefault(e.Graphics, new Rectangle(0, 0, 100, 100), Color.White, angle, 30, 70, 12, 3f, spokes);
                RollingBarPainter.RenderChromeOneQuarter(e.Graphics, new Rectangle(0, 100, 100, 100), Color.White, angle, 60, Color.SteelBlue);
                RollingBarPainter.RenderDiamondRing(e.Graphics, new Rectangle(0, 200, 100, 100), Color.White, angle, 60, Color.SteelBlue, Color.OrangeRed);
            };
            // Enabled = true starts the timer at once; each 100 ms tick adds 30 degrees, so 360 %
            // 360 brings the angle back to 0 after 12 ticks.
            Timer timer = new Timer { Interval = 100, Enabled = true };
            timer.Tick += delegate { angle = (angle + 30) % 360; spinner.Invalidate(); };
            // The timer belongs to no form, so it is disposed when the form closes; otherwise it
            // would keep invalidating a closed picture box.
            form.FormClosed += delegate { timer.Dispose(); };

            Button rounded = new Button { Text = "RegionHelper", Location = new Point(185, 62), Size = new Size(100, 30), BackColor = Color.SteelBlue, ForeColor = Color.White };
            // The region is cut from the current ClientRectangle, so it must be rebuilt on every
            // resize, or a larger button would stay clipped to the old shape.
            rounded.Resize += delegate { RegionHelper.CreateRegion(rounded, rounded.ClientRectangle); };
            RegionHelper.CreateRegion(rounded, rounded.ClientRectangle);

            // The tool strip and the menu are added last; under WinForms docking, the control
            // added last docks at the edge first, so the menu sits above the tool strip.
            form.Controls.AddRange(new Control[] { picked, colorBox, select, nc, push, spinner, rounded, tools, menu });
            form.MainMenuStrip = menu;
            // Show(this) opens the window non-modally, owned by the main form, so the demo stays
            // usable.
            form.Show(this);
        }
    }
}
