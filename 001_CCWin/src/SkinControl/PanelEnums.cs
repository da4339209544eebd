namespace CCWin.SkinControl
{
    /// <summary>
    /// 颜色选择模式
    /// </summary>
    public enum ColorSelectMode
    {
        HueLuminance = 0    //横向选色调,纵向选亮度
    }

    /// <summary>
    /// 标题栏的样式
    /// </summary>
    public enum CaptionStyle
    {
        Normal = 0          //标题栏在上方
    }

    /// <summary>
    /// 抽屉项标题栏上展开/收起标志的样式
    /// </summary>
    public enum CaptionImageStyle
    {
        None = 0,           //不显示
        Draw,               //画箭头
        Image               //用 ExpandImage/CollapseImage
    }
}
