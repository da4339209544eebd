namespace CCWin.SkinControl
{
    /// <summary>
    /// 图像的绘制模式
    /// </summary>
    public enum BackStyle
    {
        Tile = 0,   //平铺
        Stretch     //拉伸
    }
}
