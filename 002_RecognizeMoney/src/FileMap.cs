namespace RecognizeMoney
{
    /// <summary>
    /// GlobalStatic.FileMapCenter 中日志文本的编号
    /// </summary>
    public enum FileMap
    {
        HelpFormTwoError
    }
}
