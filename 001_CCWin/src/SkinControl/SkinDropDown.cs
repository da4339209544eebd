using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 弹出层:把一个控件放在下拉窗口里显示,点到窗口外时关闭
    /// </summary>
    public class SkinDropDown : ToolStripDropDown
    {
        public SkinDropDown(Control content)
        {
            Margin = Padding.Empty;
            Padding = Padding.Empty;
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            host.ControlAlign = ContentAlignment.TopLeft;
            host.Size = content.Size;
            content.SizeChanged += delegate { host.Size = content.Size; };
            Items.Add(host);
        }
    }
}
