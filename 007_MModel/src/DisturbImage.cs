namespace M_Model
{
    /// <summary>
    /// OCR 识别前的图片处理方式
    /// </summary>
    public enum DisturbImage
    {
        None = 0,
        平滑处理,
        多次平滑,
        双色底,
        纯白底,
        黑底白字
    }
}
