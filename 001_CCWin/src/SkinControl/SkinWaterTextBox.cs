using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 固定 SkinTextBox 外观的状态;除 NoStop 外与 ControlState 取值相同
    /// </summary>
    public enum StopStates
    {
        Normal,
        Hover,
        Pressed,
        NoStop
    }

    /// <summary>
    /// 水印文本框:文本为空时显示水印文字
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class SkinWaterTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private string _waterText = string.Empty;
        private Color _waterColor = Color.DarkGray;

        [Category("Skin"), Description("水印文字"), DefaultValue("")]
        public string WaterText
        {
            get { return _waterText; }
            set
            {
                _waterText = value;
                Invalidate();
            }
        }

        [Category("Skin"), Description("水印颜色"), DefaultValue(typeof(Color), "DarkGray")]
        public Color WaterColor
        {
            get { return _waterColor; }
            set
            {
                _waterColor = value;
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && Text.Length == 0 && !string.IsNullOrEmpty(_waterText))
            {
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, _waterText, Font, ClientRectangle, _waterColor, BackColor, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPadding);
                }
            }
        }
    }
}
