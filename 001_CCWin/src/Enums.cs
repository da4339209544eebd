namespace CCWin
{
    /// <summary>
    /// 标题的绘制方式
    /// </summary>
    public enum TitleType
    {
        None,           //不绘制标题
        Title,          //绘制标题
        EffectTitle     //绘制发光标题
    }

    /// <summary>
    /// MDI 容器的边框样式
    /// </summary>
    public enum MdiBorderStyle
    {
        None,
        FixedSingle,
        Fixed3D,
        Default
    }
}
