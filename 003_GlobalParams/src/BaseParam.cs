/*
 * Names the XML nodes for the OCR settings. OCRRecognize uses the same lookup key that InitalParm
 * uses for the current money-recognition type.
 */
namespace GlobalParams
{
    /// <summary>
    /// OCR 识别设置的节点名(与 ConfigInfo.InitalParm 读取的节点名相同)
    /// </summary>
    public static class BaseParam
    {
        public static readonly string OCRRecognize = ConfigInfo.LookupString(2462);
        public const string OCRMillSecond = "OCRtimeSpanMilli";
        public const string OCRX = "OCRX";
        public const string OCRY = "OCRY";
        public const string OCRWidth = "OCRWidth";
        public const string OCRHeight = "OCRHeight";
    }
}
