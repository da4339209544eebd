using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 嵌入 SkinChatRichTextBox 的组合控件。嵌入的控件收不到自己的鼠标消息,
    /// 由文本框转交:offset 是鼠标相对控件左上角的位置。
    /// </summary>
    public class RichTxtControl : Control
    {
        public virtual void CtrlMouseMove(SkinChatRichTextBox owner, Point offset, MouseEventArgs e)
        {
            OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, offset.X, offset.Y, e.Delta));
        }

        public virtual void CtrlMouseDown(SkinChatRichTextBox owner, Point offset, MouseEventArgs e)
        {
            OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, offset.X, offset.Y, e.Delta));
        }
    }
}
