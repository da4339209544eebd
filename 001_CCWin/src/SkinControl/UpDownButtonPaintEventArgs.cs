using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public delegate void UpDownButtonPaintEventHandler(object sender, UpDownButtonPaintEventArgs e);

    /// <summary>
    /// 绘制选项卡左右滚动按钮时的事件数据
    /// </summary>
    public class UpDownButtonPaintEventArgs : PaintEventArgs
    {
        public UpDownButtonPaintEventArgs(Graphics graphics, Rectangle clipRect, bool mouseOver, bool mousePress, bool mouseInUpButton)
            : base(graphics, clipRect)
        {
            this.MouseOver = mouseOver;
            this.MousePress = mousePress;
            this.MouseInUpButton = mouseInUpButton;
        }

        /// <summary>
        /// 鼠标是否在按钮上
        /// </summary>
        public bool MouseOver { get; private set; }

        /// <summary>
        /// 鼠标左键是否按下
        /// </summary>
        public bool MousePress { get; private set; }

        /// <summary>
        /// 鼠标是否在左(上)按钮上
        /// </summary>
        public bool MouseInUpButton { get; private set; }
    }
}
