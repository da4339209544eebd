namespace CCWin.SkinControl
{
    /// <summary>
    /// SkinLabel 的艺术字样式
    /// </summary>
    public enum ArtTextStyle
    {
        None = 0,       //正常样式
        Border = 1,     //边框样式
        Relievo,        //浮雕样式
        Forme,          //印版样式
        Anamorphosis    //渐变样式
    }
}
