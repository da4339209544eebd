namespace CCWin.SkinClass
{
    /// <summary>
    /// 圆角样式
    /// </summary>
    public enum RoundStyle
    {
        None = 0,   //四个角都不是圆角
        All = 1,    //四个角都为圆角
        Left,       //左边两个角为圆角
        Right,      //右边两个角为圆角
        Top,        //上边两个角为圆角
        Bottom      //下边两个角为圆角
    }

    /// <summary>
    /// 控件的状态
    /// </summary>
    public enum ControlState
    {
        Normal = 0,
        Hover,
        Pressed,
        Focused
    }

    /// <summary>
    /// 按钮的状态
    /// </summary>
    public enum SkinButtonState
    {
        Normal = 0,
        Hover,
        Pressed,
        PressLeave
    }

    /// <summary>
    /// 按钮边框的形状
    /// </summary>
    public enum ButtonBorderType
    {
        Rectangle,
        Ellipse
    }

    /// <summary>
    /// 玻璃条的位置
    /// </summary>
    public enum GlassPosition
    {
        Fill,
        Top,
        Right,
        Left,
        Bottom
    }
}
