/*
 * Collects setting node names as internal constants, so every reader and writer of a setting uses
 * one shared spelling. Most are compile-time const strings.
 */
namespace GlobalParams
{
    /// <summary>
    /// 配置项节点名(与 ConfigInfo.InitalParm 读取的节点名相同)
    /// </summary>
    internal static class SettingKeys
    {
        internal const string kgc_SerialPortScanCodeName = "SerialPortScanCodeName";
        internal const string kgc_ScanCodeAutoPay = "ScanCodeAutoPay";
        /// <summary>
        /// The value is HotKeysReceiveMoney, with an s, while kgc_KeyReceiveMoeny below uses
        /// HotKeyReceiveMoney, so the two constants name different settings.
        /// </summary>
        internal const string kgc_KeysReceiveMoeny = "HotKeysReceiveMoney";
        internal const string kgc_KeysOrderDetail = "HotKeysOrderDetail";
        internal const string kgc_KeyJiaojieban = "HotKeyJiaojieban";
        internal const string kgc_KeyHideShowKeyBoard = "HotKeyHideShowKeyBoard";
        internal const string kgc_KeyLockPort = "HotKeyLockPort";
        internal const string kgc_KeyOpenTool = "HotKeyOpenTool";
        internal const string kgc_KeyNumberOne = "HotKeyNumberOne";
        internal const string kgc_KeyNumberTwo = "HotKeyNumberTwo";
        internal const string kgc_KeyReFundPage = "HotKeyRefundPage";
        internal const string kgc_KeySumPage = "HotKeySumPage";
        internal const string kgc_KeyCloseForm = "HotKeyCloseForm";
        internal const string kgc_KeyReceiveMoeny = "HotKeyReceiveMoney";
        internal const string kgc_KeyOpenSet = "HotKeyOpenSet";
        internal const string kgc_KeyDetailPort = "HotKeySetDetails";
        /// <summary>
        /// This is static readonly rather than const because its text comes from a method call.
        /// That call runs once, during type initialization, before the field is first used.
        /// </summary>
        internal static readonly string kgc_IsAutoRun = ConfigInfo.LookupString(1874);
        internal const string kgc_IsProtectProcess = "IsProtectProcess";
        internal const string kgc_IsXuanfuSizeType = "IsXuanfuSizeType";
        internal const string kgc_IsStartVoliceService = "IsStartVoliceService";
        internal const string kgc_SoundType = "SoundType";
    }
}
