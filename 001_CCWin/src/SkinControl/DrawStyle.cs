namespace CCWin.SkinControl
{
    /// <summary>
    /// 选项卡标签的绘画模式
    /// </summary>
    public enum DrawStyle
    {
        None = 0,   //不画背景
        Img = 1,    //用图片绘制
        Draw        //用渐变色绘制
    }
}
