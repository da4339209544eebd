namespace CCWin.SkinControl
{
    /// <summary>
    /// SkinSplitContainer 折叠按钮收起的面板
    /// </summary>
    public enum CollapsePanel
    {
        None = 0,
        Panel1 = 1,
        Panel2
    }

    /// <summary>
    /// 面板的折叠状态
    /// </summary>
    internal enum PanelCollapseState
    {
        Collapsed,
        Expanded
    }

    /// <summary>
    /// 分隔条上鼠标的操作状态
    /// </summary>
    internal enum SplitterState
    {
        None,
        Dragging,
        CollapseButtonDown
    }
}
