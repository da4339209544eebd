using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using M_Model;

namespace CCWin.SkinControl
{
    partial class PassKey
    {
        /// <summary>
        /// 键盘布局:字母键的 Tag 为 _Keyboard,符号键的 Tag 为 _Normal + 上档字符 + 下档字符
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            this.skinButton1 = this.CreateKey("`", "_~`", 8, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton3 = this.CreateKey("1", "_!1", 46, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton5 = this.CreateKey("2", "_@2", 84, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton6 = this.CreateKey("3", "_#3", 122, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton7 = this.CreateKey("4", "_$4", 160, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton8 = this.CreateKey("5", "_%5", 198, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton9 = this.CreateKey("6", "_^6", 236, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton10 = this.CreateKey("7", "_&7", 274, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton11 = this.CreateKey("8", "_*8", 312, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton12 = this.CreateKey("9", "_(9", 350, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton13 = this.CreateKey("0", "_)0", 388, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton14 = this.CreateKey("-", "__-", 426, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton15 = this.CreateKey("=", "_+=", 464, 8, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton16 = this.CreateKey("退格", "Back", 502, 8, 74, new EventHandler(this.BackspaceButton_Click));
            this.skinButton17 = this.CreateKey("q", JsonStatic.SkinConfig.Names._Keyboard, 8, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton18 = this.CreateKey("w", JsonStatic.SkinConfig.Names._Keyboard, 46, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton19 = this.CreateKey("e", JsonStatic.SkinConfig.Names._Keyboard, 84, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton20 = this.CreateKey("r", JsonStatic.SkinConfig.Names._Keyboard, 122, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton21 = this.CreateKey("t", JsonStatic.SkinConfig.Names._Keyboard, 160, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton22 = this.CreateKey("y", JsonStatic.SkinConfig.Names._Keyboard, 198, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton23 = this.CreateKey("u", JsonStatic.SkinConfig.Names._Keyboard, 236, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton24 = this.CreateKey("i", JsonStatic.SkinConfig.Names._Keyboard, 274, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton25 = this.CreateKey("o", JsonStatic.SkinConfig.Names._Keyboard, 312, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton26 = this.CreateKey("p", JsonStatic.SkinConfig.Names._Keyboard, 350, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton27 = this.CreateKey("[", "_{[", 388, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton28 = this.CreateKey("]", "_}]", 426, 46, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton29 = this.CreateKey("关闭", "Close", 464, 46, 112, new EventHandler(this.CloseButton_Click));
            this.capsButton = this.CreateKey("Caps", "Caps", 8, 84, 55, new EventHandler(this.CapsButton_Click));
            this.skinButton30 = this.CreateKey("a", JsonStatic.SkinConfig.Names._Keyboard, 65, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton31 = this.CreateKey("s", JsonStatic.SkinConfig.Names._Keyboard, 103, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton32 = this.CreateKey("d", JsonStatic.SkinConfig.Names._Keyboard, 141, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton33 = this.CreateKey("f", JsonStatic.SkinConfig.Names._Keyboard, 179, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton34 = this.CreateKey("g", JsonStatic.SkinConfig.Names._Keyboard, 217, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton35 = this.CreateKey("h", JsonStatic.SkinConfig.Names._Keyboard, 255, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton36 = this.CreateKey("j", JsonStatic.SkinConfig.Names._Keyboard, 293, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton37 = this.CreateKey("k", JsonStatic.SkinConfig.Names._Keyboard, 331, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton38 = this.CreateKey("l", JsonStatic.SkinConfig.Names._Keyboard, 369, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton39 = this.CreateKey(";", "_:;", 407, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton40 = this.CreateKey("'", "_\"'", 445, 84, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton41 = this.CreateKey("确定", "Enter", 483, 84, 93, new EventHandler(this.EnterButton_Click));
            this.shiftButton = this.CreateKey("Shift", "Shift", 8, 122, 74, new EventHandler(this.ShiftButton_Click));
            this.skinButton42 = this.CreateKey("z", JsonStatic.SkinConfig.Names._Keyboard, 84, 122, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton43 = this.CreateKey("x", JsonStatic.SkinConfig.Names._Keyboard, 122, 122, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton44 = this.CreateKey("c", JsonStatic.SkinConfig.Names._Keyboard, 160, 122, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton45 = this.CreateKey("v", JsonStatic.SkinConfig.Names._Keyboard, 198, 122, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton46 = this.CreateKey("b", JsonStatic.SkinConfig.Names._Keyboard, 236, 122, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton47 = this.CreateKey("n", JsonStatic.SkinConfig.Names._Keyboard, 274, 122, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton48 = this.CreateKey("m", JsonStatic.SkinConfig.Names._Keyboard, 312, 122, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton49 = this.CreateKey(",", "_<,", 350, 122, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton50 = this.CreateKey(".", "_>.", 388, 122, 36, new EventHandler(this.KeyButton_Click));
            this.skinButton51 = this.CreateKey("/", "_?/", 426, 122, 36, new EventHandler(this.KeyButton_Click));
            this.toolTip.SetToolTip(this.capsButton, "大小写切换");
            this.toolTip.SetToolTip(this.shiftButton, "上档键");
            this.BackColor = Color.FromArgb(214, 231, 246);
            this.ClientSize = new Size(584, 164);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.PassKey_FormClosing);
            this.Load += new EventHandler(this.PassKey_Load);
            this.ResumeLayout(false);
        }

        private SkinButton CreateKey(string text, string tag, int x, int y, int width, EventHandler click)
        {
            SkinButton button = new SkinButton();
            button.Text = text;
            button.Tag = tag;
            button.Location = new Point(x, y);
            button.Size = new Size(width, 34);
            button.TabStop = false;
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }
    }
}
