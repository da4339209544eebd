/*
 * Design-time rules: a color box can be moved but shows no resize handles, and a push-panel item
 * can be neither moved nor resized in the designer.
 */
using System.Windows.Forms.Design;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 颜色框的设计器:颜色框大小固定,只能移动
    /// </summary>
    internal class ColorBoxDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get { return SelectionRules.Moveable | SelectionRules.Visible; }
        }
    }
}

namespace CCWin.SkinControl.Designers
{
    /// <summary>
    /// 抽屉项的设计器:位置与大小由所在的 SkinPushPanel 排列
    /// </summary>
    internal class PushPanelItemDesigner : ScrollableControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get { return SelectionRules.Visible; }
        }
    }
}
