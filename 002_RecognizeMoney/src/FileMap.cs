namespace RecognizeMoney
{
    /// <summary>
    /// GlobalStatic.FileMapCenter 中日志文本的编号
    /// </summary>
    public enum FileMap
    {
        RecognizeMoneyRecognizeMoneyRecognizeMoneyHelp235234235235423623464683
    }
}
