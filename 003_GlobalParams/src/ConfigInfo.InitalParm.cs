/*
 * Loads the startup settings into GlobalStatic. It first moves the configuration and backup files
 * into the AppData folder, copying from the startup directory and then from a legacy directory
 * only while the AppData copy is still missing. It then reads each setting through
 * XmlHelper.XmlGetPath. Many blank or absent settings get a default written back with
 * SetSetUpIniValue, so later runs find the key. Other settings are only parsed with a default and
 * never written. The clear tables are loaded through GetClearTable, and the print templates and
 * printer encoding are set at the end.
 */
using LogFileHelper;
using M_Model;
using System.Drawing;
using System.IO;
using System.Text;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        /// <summary>
        /// 初始化启动参数
        /// </summary>
        public static void InitalParm()
        {
            string trueText = LookupString(990);
            string falseText = LookupString(1066);
            string configName = LookupString(876);
            string backupName = LookupString(900);

            // These startup-directory paths serve only as copy sources. Both fields are pointed at
            // AppData before any setting is read.
            configFilePath = Path.Combine((string)GetStartupDirectory(), configName);
            backupPath = Path.Combine((string)GetStartupDirectory(), backupName);
            string oldConfigPath = Path.Combine((string)GetLegacyDirectory(), configName);
            string oldBackupPath = Path.Combine((string)GetLegacyDirectory(), backupName);
            string appDataConfigPath = Path.Combine(GetAppData(), configName);
            string appDataBackupPath = Path.Combine(GetAppData(), backupName);
            // A file is copied here only when AppData has no copy yet. The empty catch ignores a
            // failed copy, and startup goes on with whatever files exist.
            try
            {
                if (File.Exists(configFilePath) && !File.Exists(appDataConfigPath))
                {
                    File.Copy(configFilePath, appDataConfigPath, true);
                }
                if (File.Exists(backupPath) && !File.Exists(appDataBackupPath))
                {
                    File.Copy(backupPath, appDataBackupPath, true);
                }
            }
            catch
            {
            }
            // The legacy folder is tried second. When both folders hold a file, the
            // startup-directory copy is the one kept, because by this point the AppData file
            // already exists.
            try
            {
                if (File.Exists(oldConfigPath) && !File.Exists(appDataConfigPath))
                {
                    File.Copy(oldConfigPath, appDataConfigPath, true);
                }
                if (File.Exists(oldBackupPath) && !File.Exists(appDataBackupPath))
                {
                    File.Copy(oldBackupPath, appDataBackupPath, true);
                }
            }
            catch
            {
            }
            configFilePath = appDataConfigPath;
            backupPath = appDataBackupPath;
            // The flag is true when no AppData configuration exists after both copy attempts.
            SetConfigFileMissing(!File.Exists(configFilePath));

            moneyReceivePoint = PointHelper.StringToPoint(Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(88))));
            Point moneyReceiveScreenPoint = GetScreenPoint(moneyReceivePoint);
            // When GetScreenPoint returns a different point, the converted point is saved back
            // with the LookupString(82) separator and is used in memory. The next startup then
            // reads the converted value directly.
            if (moneyReceiveScreenPoint.X != moneyReceivePoint.X || moneyReceiveScreenPoint.Y != moneyReceivePoint.Y)
            {
                SetSetUpIniValue(LookupString(88), string.Concat(moneyReceiveScreenPoint.X, LookupString(82), moneyReceiveScreenPoint.Y));
                moneyReceivePoint = moneyReceiveScreenPoint;
            }
            startPoint = PointHelper.StringToPoint(Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(58))));
            Point startScreenPoint = GetScreenPoint(startPoint);
            // The start point goes through the same convert-and-save step as the money receive
            // point.
            if (startScreenPoint.X != startPoint.X || startScreenPoint.Y != startPoint.Y)
            {
                SetSetUpIniValue(LookupString(58), string.Concat(startScreenPoint.X, LookupString(82), startScreenPoint.Y));
                startPoint = startScreenPoint;
            }

            GlobalStatic._ProxyIP = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("ProxyIP"));
            GlobalStatic._ProxyPort = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("ProxyPort"), 9600);
            // Boolean settings like this compare exactly with trueText. Blank, missing or any
            // other text gives false, and nothing is written back.
            GlobalStatic._IsAutoLogin = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("IsAutoLogin")) == trueText;
            GlobalStatic._IsRecordPWD = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(996))) == trueText;
            GlobalStatic._LoginInfo = (string)NormalizeValue(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LoginInfo")));
            string loginType = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LoginType"));
            // A blank LoginType is stored as falseText, and that same text is then parsed to the
            // integer login type, using 0 when it does not parse.
            if (string.IsNullOrWhiteSpace(loginType))
            {
                loginType = falseText;
                SetSetUpIniValue("LoginType", loginType);
            }
            GlobalStatic._LoginType = Exetension.ToIntGlobal(loginType, 0);
            string scanCodeAutoMoneyPage = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("ScanCodeAutoMoneyPage"));
            // Here blank counts as enabled, unlike the exact-match booleans, and nothing is
            // written back, so the file stays blank. The same rule applies to the USB scan-code
            // setting below.
            GlobalStatic._ScanCodeAutoMoneyPage = string.IsNullOrWhiteSpace(scanCodeAutoMoneyPage) || scanCodeAutoMoneyPage == trueText;
            string enableUsbScanCode = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(1118)));
            GlobalStatic._EnableUsbScanCode = string.IsNullOrWhiteSpace(enableUsbScanCode) || enableUsbScanCode == trueText;
            GlobalStatic._ReceiveMoneyPageScanCodeAutoReceive = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("ReceiveMoneyPageScanCodeAutoReceive")) == trueText;
            string scanCodeTimeOut = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("ScanCodeTimeOut"));
            // When blank, 50 is written, but the local value stays blank. The in-memory value then
            // comes from the 50 passed to ToIntGlobal, so the file and memory agree.
            if (string.IsNullOrWhiteSpace(scanCodeTimeOut))
            {
                SetSetUpIniValue("ScanCodeTimeOut", 50);
            }
            GlobalStatic._ScanCodeTimeOut = Exetension.ToIntGlobal(scanCodeTimeOut, 50);
            string keyBoardDebug = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("KeyBoardDebug"));
            // A blank KeyBoardDebug is written as falseText and read as false.
            if (string.IsNullOrWhiteSpace(keyBoardDebug))
            {
                keyBoardDebug = falseText;
                SetSetUpIniValue("KeyBoardDebug", falseText);
            }
            GlobalStatic._KeyBoardDebug = keyBoardDebug == trueText;
            string isPayEnable = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("isPayEnable"));
            // A blank isPayEnable is written as trueText, so payment starts out enabled.
            if (string.IsNullOrWhiteSpace(isPayEnable))
            {
                isPayEnable = trueText;
                SetSetUpIniValue("isPayEnable", trueText);
            }
            GlobalStatic._isPayEnable = isPayEnable == trueText;
            GlobalStatic._EnabelSerialPortScanCode = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("EnabelSerialPortScanCode")) == trueText;
            GlobalStatic._SerialPortScanCodeName = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("SerialPortScanCodeName"));
            GlobalStatic._ScanCodeAutoPay = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("ScanCodeAutoPay")) == trueText;
            // Each hotkey is parsed from its own key. HotKeysReceiveMoney and HotKeyReceiveMoney
            // are separate settings that fill separate fields.
            GlobalStatic._KeysReceiveMoeny = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeysReceiveMoney")));
            GlobalStatic._KeysOrderDetail = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeysOrderDetail")));
            GlobalStatic._KeyHideShowKeyBoard = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyHideShowKeyBoard")));
            GlobalStatic._KeyLockPort = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyLockPort")));
            GlobalStatic._KeyOpenTool = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyOpenTool")));
            GlobalStatic._KeyNumberOne = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyNumberOne")));
            GlobalStatic._KeyNumberTwo = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyNumberTwo")));
            GlobalStatic._KeyReFundPage = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyRefundPage")));
            GlobalStatic._KeySumPage = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeySumPage")));
            GlobalStatic._KeyCloseForm = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyCloseForm")));
            GlobalStatic._KeyReceiveMoeny = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyReceiveMoney")));
            GlobalStatic._KeyOpenSet = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyOpenSet")));
            GlobalStatic._KeyDetailPort = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeySetDetails")));
            GlobalStatic._KeyJiaojieban = M_HotKey.Parse(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("HotKeyJiaojieban")));
            GlobalStatic._M_HotKey_Maps = GetM_HotKey_Maps();
            GlobalStatic._IsAutoRun = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(1874))) == trueText;
            string isProtectProcess = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("IsProtectProcess"));
            // A blank IsProtectProcess is written as trueText, so process protection starts out
            // on.
            if (string.IsNullOrWhiteSpace(isProtectProcess))
            {
                isProtectProcess = trueText;
                SetSetUpIniValue("IsProtectProcess", isProtectProcess);
            }
            GlobalStatic._IsProtectProcess = isProtectProcess == trueText;
            GlobalStatic._IsXuanfuSizeType = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("IsXuanfuSizeType"), 2);
            string isStartVoliceService = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("IsStartVoliceService"));
            // Here blank counts as true, and a non-blank value is passed through NormalizeValue
            // before the comparison.
            GlobalStatic._IsStartVoliceService = string.IsNullOrWhiteSpace(isStartVoliceService) || (string)NormalizeValue(isStartVoliceService) == trueText;
            string soundType = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("SoundType"));
            // A blank SoundType is written as falseText, and that text is then parsed with a
            // fallback of 0.
            if (string.IsNullOrWhiteSpace(soundType))
            {
                soundType = falseText;
                SetSetUpIniValue("SoundType", soundType);
            }
            GlobalStatic._SoundType = Exetension.ToIntGlobal(soundType, 0);
            string soundSpeed = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("SoundSpeed"));
            if (string.IsNullOrWhiteSpace(soundSpeed))
            {
                soundSpeed = falseText;
                SetSetUpIniValue("SoundSpeed", soundSpeed);
            }
            GlobalStatic._SoundSpeed = Exetension.ToIntGlobal(soundSpeed, 0);
            // The speed is clamped to the range -4 to 4. For example, a stored 7 becomes 4 and -9
            // becomes -4. The clamped value is not written back.
            if (GlobalStatic._SoundSpeed < -4)
            {
                GlobalStatic._SoundSpeed = -4;
            }
            else if (GlobalStatic._SoundSpeed > 4)
            {
                GlobalStatic._SoundSpeed = 4;
            }
            string soundAlipay = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("SoundAlipay"));
            // The Alipay, WeChat and UnionPay sound settings each write trueText when blank. Each
            // is parsed as an integer, with 1 passed as the fallback.
            if (string.IsNullOrWhiteSpace(soundAlipay))
            {
                soundAlipay = trueText;
                SetSetUpIniValue("SoundAlipay", soundAlipay);
            }
            GlobalStatic._SoundAlipay = Exetension.ToIntGlobal(soundAlipay, 1);
            string soundWX = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("SoundWXPay"));
            if (string.IsNullOrWhiteSpace(soundWX))
            {
                soundWX = trueText;
                SetSetUpIniValue("SoundWXPay", soundWX);
            }
            GlobalStatic._SoundWX = Exetension.ToIntGlobal(soundWX, 1);
            string soundYunShanFu = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("SoundYunShanFu"));
            if (string.IsNullOrWhiteSpace(soundYunShanFu))
            {
                soundYunShanFu = trueText;
                SetSetUpIniValue("SoundYunShanFu", soundYunShanFu);
            }
            GlobalStatic._SoundYunShanFu = Exetension.ToIntGlobal(soundYunShanFu, 1);
            string receiveSuccessAutoClose = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("ReceiveSuccessAutoClose"));
            // Auto-close after a successful payment is on when the value is blank or normalizes to
            // trueText. The close time is parsed as a decimal with 1m as the fallback.
            GlobalStatic._ReceiveSuccessAutoClose = string.IsNullOrWhiteSpace(receiveSuccessAutoClose) || (string)NormalizeValue(receiveSuccessAutoClose) == trueText;
            GlobalStatic._CloseFormAutoTime = Exetension.ObjectToDecimal(Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(2184))), 1m);
            // The integer from ParseInt is cast straight to M_PrinterType, with no range check.
            GlobalStatic._printerType = (M_PrinterType)ParseInt(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("printerType")));
            GlobalStatic._LPTNumber = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LPTNumber"));
            GlobalStatic._PrinterPort = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("PrinterPort"), 0);
            GlobalStatic._PrinterIP = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("PrinterIP"));
            GlobalStatic._PayPrintEnable = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("PayPrintEnable")) == trueText;
            GlobalStatic._PayPrinterTime = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("PayPrinterTime"), 1);
            GlobalStatic._RefundPrinterEnable = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("RefundPrinterEnable")) == trueText;
            GlobalStatic._RefundPrinterTime = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("RefundPrinterTime"), 1);
            string currentMoneyRec = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(2462)));
            // A blank recognition type is written as 0, and falseText is used for parsing in
            // memory. This key is the same one that BaseParam.OCRRecognize names.
            if (string.IsNullOrWhiteSpace(currentMoneyRec))
            {
                SetSetUpIniValue(LookupString(2462), 0);
                currentMoneyRec = falseText;
            }
            GlobalStatic._CurrentMoneyRec = (M_RecoginzeMoneyType)ParseInt(currentMoneyRec);
            // The OCR rectangle parts default to 0 when unparsable and are never written back.
            GlobalStatic._OCRX = Exetension.ToIntGlobal(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("OCRX")), 0);
            GlobalStatic._OCRY = Exetension.ToIntGlobal(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("OCRY")), 0);
            GlobalStatic._OCRWidth = Exetension.ToIntGlobal(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("OCRWidth")), 0);
            GlobalStatic._OCRHeight = Exetension.ToIntGlobal(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("OCRHeight")), 0);
            string ocrMillSecond = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("OCRtimeSpanMilli"));
            // A blank interval writes 1000, which is also the ToIntGlobal fallback, so the file
            // and memory agree.
            if (string.IsNullOrWhiteSpace(ocrMillSecond))
            {
                SetSetUpIniValue("OCRtimeSpanMilli", 1000);
            }
            GlobalStatic._OCRMillSecond = Exetension.ToIntGlobal(ocrMillSecond, 1000);
            GlobalStatic._OCRWindowClassInfo = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("OCRWindowClassInfo"));
            // These Form* values are the ones WindowText.read uses to locate the money control.
            GlobalStatic._FormclassName = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(2632)));
            GlobalStatic._FormLoaction = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(2662)));
            GlobalStatic._FormText = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormText"));
            GlobalStatic._FormCindex = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(2710)));
            string formErrorRange = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(2734)));
            // When blank, 20 is written to the file, while the in-memory text comes from
            // LookupString(2766). That text is parsed with 20 as the fallback.
            if (string.IsNullOrWhiteSpace(formErrorRange))
            {
                SetSetUpIniValue(LookupString(2734), 20);
                formErrorRange = LookupString(2766);
            }
            GlobalStatic._FormErrorRange = Exetension.ToIntGlobal(formErrorRange, 20);
            GlobalStatic._FormWindowDisplay = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(2774)));
            // FormTimeRead has no write-back. A missing value simply parses with 100 as the
            // fallback.
            GlobalStatic._FormTimeRead = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("FormTimeRead"), 100);
            string formReginzeMoneyExt = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormReginzeMoneyExt"));
            // When blank, 1 is written, matching the ToIntGlobal fallback used for memory.
            if (string.IsNullOrWhiteSpace(formReginzeMoneyExt))
            {
                SetSetUpIniValue("FormReginzeMoneyExt", 1);
            }
            GlobalStatic._FormReginzeMoneyExt = Exetension.ToIntGlobal(formReginzeMoneyExt, 1);
            GlobalStatic._VirtualPortNameIn = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("VirtualPortNameIn"));
            string virtualPortBaurateIn = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("VirtualPortBaurateIn"));
            // Both virtual-port baud rates write 9600 when blank, and 9600 is also their parse
            // fallback.
            if (string.IsNullOrWhiteSpace(virtualPortBaurateIn))
            {
                SetSetUpIniValue("VirtualPortBaurateIn", 9600);
            }
            GlobalStatic._VirtualPortBaurateIn = Exetension.ToIntGlobal(virtualPortBaurateIn, 9600);
            GlobalStatic._VirtualPortNameOut = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("VirtualPortNameOut"));
            string virtualPortBaurateOut = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("VirtualPortBaurateOut"));
            if (string.IsNullOrWhiteSpace(virtualPortBaurateOut))
            {
                SetSetUpIniValue("VirtualPortBaurateOut", 9600);
            }
            GlobalStatic._VirtualPortBaurateOut = Exetension.ToIntGlobal(virtualPortBaurateOut, 9600);
            GlobalStatic._LedSerialPortMoney = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LedSerialPortMoney"));
            string serailMoitorSRegex = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("SerailMoitorSRegex"));
            // When blank, the current in-memory regex, from the GlobalStatic initializer, is
            // written to the file and kept unchanged.
            if (string.IsNullOrWhiteSpace(serailMoitorSRegex))
            {
                serailMoitorSRegex = GlobalStatic._SerailMoitorSRegex;
                SetSetUpIniValue("SerailMoitorSRegex", serailMoitorSRegex);
            }
            GlobalStatic._SerailMoitorSRegex = serailMoitorSRegex;
            string ledSerialPortTimeOut = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LedSerialPortTimeOut"));
            // When blank, the current in-memory timeout is written and then re-parsed, with 20
            // used only if that text does not parse.
            if (string.IsNullOrWhiteSpace(ledSerialPortTimeOut))
            {
                ledSerialPortTimeOut = GlobalStatic._LedSerialPortTimeOut.ToString();
                SetSetUpIniValue("LedSerialPortTimeOut", GlobalStatic._LedSerialPortTimeOut);
            }
            GlobalStatic._LedSerialPortTimeOut = Exetension.ToIntGlobal(ledSerialPortTimeOut, 20);
            string ledReginizeMoneyCommand = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LedReginizeMoneyCommand"));
            // A blank command flag is written as falseText. Otherwise it is true only when the
            // text matches trueText.
            if (string.IsNullOrWhiteSpace(ledReginizeMoneyCommand))
            {
                SetSetUpIniValue("LedReginizeMoneyCommand", falseText);
                GlobalStatic._LedReginizeMoneyCommand = false;
            }
            else
            {
                GlobalStatic._LedReginizeMoneyCommand = ledReginizeMoneyCommand == trueText;
            }
            GlobalStatic._IsPayWayBill = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("IsPayWayBill")) == trueText;
            // Each table comes from its own node. A missing node gives an empty list rather than
            // null.
            GlobalStatic._ClearTablesTongyong = GetClearTable("ClearTablesTongyong");
            GlobalStatic._ClearTableYunshanfu = GetClearTable("ClearTableYunshanfu");
            GlobalStatic._ClearTableWeChat = GetClearTable("ClearTableWeChat");
            GlobalStatic._ClearTableZhifubao = GetClearTable("ClearTableZhifubao");
            GlobalStatic._ReceiveMoenyVisable = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("ReceiveMoenyVisable")) == trueText;
            GlobalStatic._RegisterCode = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("RegisterCode"));
            GlobalStatic._Paid_sendkey_timeout = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("Paid_sendkey_timeout"), 100);
            GlobalStatic._KeyBoardScanJiaqiangRegex = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("KeyBoardScanJiaqiangRegex"));
            GlobalStatic._KeyBoardType = (M_KeyBoardType)Exetension.ToIntGlobal(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("KeyBoardType")), 1);
            string ignoreVersion = XmlHelper.XmlGetPath(LookupString(3606));
            // Only a null result, not a blank value, causes an empty string to be written.
            // IgnoreVersion is never null in memory.
            if (ignoreVersion == null)
            {
                SetSetUpIniValue(LookupString(3606), "");
            }
            GlobalStatic._IgnoreVersion = ignoreVersion ?? "";
            // These values describe the target control and its parent window, and are read without
            // defaults or write-back.
            GlobalStatic._FormControlRectangleNew = RectangleHelper.StringToRectangle(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormControlRectangleNew")));
            GlobalStatic._FormControlClassNameNew = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormControlClassNameNew"));
            GlobalStatic._FormControlPatrentRectangleNew = RectangleHelper.StringToRectangle(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormControlPatrentRectangleNew")));
            GlobalStatic._FormControlParentClassNameNew = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormControlParentClassNameNew"));
            GlobalStatic._FormControlParentTextNew = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormControlParentTextNew"));
            GlobalStatic._FormControlPosionNew = PointHelper.StringToPoint(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormControlPosionNew")));
            LoadRefundMoneyTemplate();
            LoadPaySuccessTemplate();
            LoadShiftTemplate();
            LoadSumStatisticsTemplate();
            // gb2312 is set first, so it stays in place when the stored name is blank or when
            // Encoding.GetEncoding rejects it and the empty catch swallows the exception.
            GlobalStatic._PrinterEncodeing = Encoding.GetEncoding("gb2312");
            try
            {
                string printerEncodingName = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("PrinterEncodeing"));
                if (string.IsNullOrWhiteSpace(printerEncodingName))
                {
                    SetSetUpIniValue("PrinterEncodeing", "gb2312");
                }
                else
                {
                    Encoding printerEncodeing = Encoding.GetEncoding(printerEncodingName);
                    GlobalStatic._PrinterEncodeing = printerEncodeing;
                }
            }
            catch
            {
            }
            string codeReturnRegex = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(4012)));
            // When blank, the current default regex is written to the file. Otherwise the stored
            // regex is applied through SetCodeReturnRegex.
            if (string.IsNullOrWhiteSpace(codeReturnRegex))
            {
                SetSetUpIniValue(LookupString(4012), GlobalStatic._CodeReturnRegex);
            }
            else
            {
                SetCodeReturnRegex(codeReturnRegex);
            }
            string urlHost = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("URLHost"));
            // When blank, the current host in GlobalStatic is written and kept. Otherwise the
            // stored host replaces it.
            if (string.IsNullOrWhiteSpace(urlHost))
            {
                SetSetUpIniValue("URLHost", GlobalStatic._URLHost);
            }
            else
            {
                GlobalStatic._URLHost = urlHost;
            }
            string isUpdateNext = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("IsUpdateNext"));
            // Updating is on unless the value is exactly falseText, so blank and any other text
            // both count as on.
            GlobalStatic._IsUpdateNext = string.IsNullOrWhiteSpace(isUpdateNext) || isUpdateNext != falseText;
            GlobalStatic._LastLoginRoleName = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LastLoginRoleName"));
            GlobalStatic._LastLoginRoleID = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LastLoginRoleID"));
            GlobalStatic._LastLoginShopNo = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LastLoginShopNo"));
            GlobalStatic._LastLoginShopName = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LastLoginShopName"));
            GlobalStatic._TransPrinterEnable = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("TransPrinterEnable"), 0);
            GlobalStatic._TransPrinterIPOrCom = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(4276)));
            GlobalStatic._TransBaurateOrPort = Exetension.ToIntGlobal(Exetension.ToStringGlobal(XmlHelper.XmlGetPath("TransBaurateOrPort")), 9600);
            string imageOCRDisturb = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("ImageOCRDisturb"));
            // When blank, the default DisturbImage name is written, but the blank local is what
            // ParseDisturbImage receives. OCRAPI passes this value to OcrService.Read.
            if (string.IsNullOrWhiteSpace(imageOCRDisturb))
            {
                SetSetUpIniValue("ImageOCRDisturb", default(DisturbImage).ToString());
            }
            GlobalStatic._ImageOCRDisturb = ParseDisturbImage(imageOCRDisturb);
            string colorMoney = XmlHelper.XmlGetPath("ColorMoney");
            // Only a missing value writes an empty string. The color is then converted from the
            // raw value, and OCRAPI passes it to OcrService.Read.
            if (colorMoney == null)
            {
                SetSetUpIniValue("ColorMoney", "");
            }
            GlobalStatic._ColorMoney_OCR = Exetension.ToColor(colorMoney);
            string isChengyi6 = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(4424)));
            // A blank value is written as trueText, so this flag starts out on.
            if (string.IsNullOrWhiteSpace(isChengyi6))
            {
                isChengyi6 = trueText;
                SetSetUpIniValue(LookupString(4424), isChengyi6);
            }
            GlobalStatic._IsChengyi6 = isChengyi6 == trueText;
            string neverUpdate = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(4448)));
            // This flag is applied through ApplyNeverUpdate instead of a GlobalStatic field, and
            // it writes falseText when blank.
            if (string.IsNullOrWhiteSpace(neverUpdate))
            {
                neverUpdate = falseText;
                SetSetUpIniValue(LookupString(4448), neverUpdate);
            }
            ApplyNeverUpdate(neverUpdate == trueText);
            string logHttpPostRaw = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(4474)));
            if (string.IsNullOrWhiteSpace(logHttpPostRaw))
            {
                logHttpPostRaw = falseText;
                SetSetUpIniValue(LookupString(4474), logHttpPostRaw);
            }
            ApplyLogHttpPostRaw(logHttpPostRaw == trueText);
            string usbScanCodeAtPayment = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("USBScanCodeAtPayment"));
            if (string.IsNullOrWhiteSpace(usbScanCodeAtPayment))
            {
                usbScanCodeAtPayment = falseText;
                SetSetUpIniValue("USBScanCodeAtPayment", usbScanCodeAtPayment);
            }
            GlobalStatic._USBScanCodeAtPayment = usbScanCodeAtPayment == trueText;
            string ignoreScanCodeRegex = XmlHelper.XmlGetPath(LookupString(4550));
            // Only a null result writes an empty regex. An existing blank regex is applied as it
            // is.
            if (ignoreScanCodeRegex == null)
            {
                ignoreScanCodeRegex = "";
                SetSetUpIniValue(LookupString(4550), ignoreScanCodeRegex);
            }
            ApplyIgnoreScanCodeRegex(ignoreScanCodeRegex);
            string delayedStartUp = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(4592)));
            if (string.IsNullOrWhiteSpace(delayedStartUp))
            {
                delayedStartUp = falseText;
                SetSetUpIniValue(LookupString(4592), delayedStartUp);
            }
            GlobalStatic._DelayedStartUP = delayedStartUp == trueText;
            GlobalStatic._DelayedStartName = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("DelayedStartName"));
            string delayedStartTime = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("DelayedStartTime"));
            // A blank delay, or one that IsSameText finds equal to LookupString(4696), is replaced
            // by LookupString(4702) and written back. It is then parsed with 2 as the fallback.
            if (string.IsNullOrWhiteSpace(delayedStartTime) || IsSameText(delayedStartTime, LookupString(4696)))
            {
                delayedStartTime = LookupString(4702);
                SetSetUpIniValue("DelayedStartTime", delayedStartTime);
            }
            GlobalStatic._DelayedStartTime = Exetension.ToIntGlobal(delayedStartTime, 2);
            string suspendProcessName = XmlHelper.XmlGetPath(LookupString(4708));
            // A missing name is written as an empty string, and the value passes through
            // NormalizeValue before being applied.
            if (suspendProcessName == null)
            {
                suspendProcessName = "";
                SetSetUpIniValue(LookupString(4708), suspendProcessName);
            }
            ApplySuspendProcessName(NormalizeValue(suspendProcessName));
            string enableHookEnter = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(4748)));
            // Hooking Enter is off by default, with falseText written when blank.
            if (string.IsNullOrWhiteSpace(enableHookEnter))
            {
                enableHookEnter = falseText;
                SetSetUpIniValue(LookupString(4748), enableHookEnter);
            }
            GlobalStatic._EnableHookEnter = enableHookEnter == trueText;
            // These _Read settings are a second set of window-locating values, read without
            // defaults except the error range, which falls back to 20.
            GlobalStatic._FormclassName_Read = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormclassName_Read"));
            GlobalStatic._FormLoaction_Read = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormLoaction_Read"));
            GlobalStatic._FormText_Read = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormText_Read"));
            GlobalStatic._FormCindex_Read = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormCindex_Read"));
            GlobalStatic._FormWindowDisplay_Read = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FormWindowDisplay_Read"));
            GlobalStatic._FormErrorRange_Read = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("FormErrorRange_Read"), 20);
            GlobalStatic._FocusWindowClassInfo = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("FocusWindowClassInfo"));
            string hideWelbenoWatingPngs = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(5058)));
            if (string.IsNullOrWhiteSpace(hideWelbenoWatingPngs))
            {
                hideWelbenoWatingPngs = falseText;
                SetSetUpIniValue(LookupString(5058), hideWelbenoWatingPngs);
            }
            ApplyHideWelbenoWatingPngs(hideWelbenoWatingPngs == trueText);
            string httpWebRequestTimeout = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(5098)));
            // When blank, LookupString(5144) is written and used. The applied timeout falls back
            // to 10000 when unparsable.
            if (string.IsNullOrWhiteSpace(httpWebRequestTimeout))
            {
                httpWebRequestTimeout = LookupString(5144);
                SetSetUpIniValue(LookupString(5098), httpWebRequestTimeout);
            }
            ApplyHttpWebRequestTimeout(Exetension.ToIntGlobal(httpWebRequestTimeout, 10000));
            // The timeout is raised to at least 5000. For example, a stored 3000 is applied as
            // 5000, but the file keeps 3000.
            if (CurrentHttpWebRequestTimeout() < 5000)
            {
                ApplyHttpWebRequestTimeout(5000);
            }
            string isSavePicture = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("IsSavePicture"));
            // IsSavePicture is off by default and is passed by OCRAPI to OcrService.Read.
            if (string.IsNullOrWhiteSpace(isSavePicture))
            {
                isSavePicture = falseText;
                SetSetUpIniValue("IsSavePicture", falseText);
            }
            GlobalStatic._IsSavePicture = isSavePicture == trueText;
            string focusSoftPath = XmlHelper.XmlGetPath(LookupString(5188));
            if (focusSoftPath == null)
            {
                focusSoftPath = "";
                SetSetUpIniValue(LookupString(5188), focusSoftPath);
            }
            GlobalStatic._FocusSoftPath = focusSoftPath;
            string isNoFocusMode = XmlHelper.XmlGetPath("IsNoFocusMode");
            // Only a missing value becomes trueText. A present but blank value compares unequal
            // and gives false. The same rule applies to FocusPosionClose.
            if (isNoFocusMode == null)
            {
                isNoFocusMode = trueText;
                SetSetUpIniValue("IsNoFocusMode", isNoFocusMode);
            }
            GlobalStatic._IsNoFocusMode = isNoFocusMode == trueText;
            string focusPosionClose = XmlHelper.XmlGetPath("FocusPosionClose");
            if (focusPosionClose == null)
            {
                focusPosionClose = trueText;
                SetSetUpIniValue("FocusPosionClose", focusPosionClose);
            }
            GlobalStatic._FocusPosionClose = focusPosionClose == trueText;
            string logUrlAddress = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(5284)));
            if (string.IsNullOrWhiteSpace(logUrlAddress))
            {
                logUrlAddress = falseText;
                SetSetUpIniValue(LookupString(5284), logUrlAddress);
            }
            GlobalStatic._LogUrlAddress = logUrlAddress == trueText;
            string printerWidth = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("PrinterWidth"));
            // A blank width takes LookupString(5342), which is written back and then parsed by
            // ParseInt.
            if (string.IsNullOrWhiteSpace(printerWidth))
            {
                printerWidth = LookupString(5342);
                SetSetUpIniValue("PrinterWidth", printerWidth);
            }
            GlobalStatic._PrinterWidth = ParseInt(printerWidth);
            string manuallyEnterPayCode = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("ManuallyEnterPayCode"));
            if (string.IsNullOrWhiteSpace(manuallyEnterPayCode))
            {
                manuallyEnterPayCode = trueText;
                SetSetUpIniValue("ManuallyEnterPayCode", manuallyEnterPayCode);
            }
            GlobalStatic._ManuallyEnterPayCode = manuallyEnterPayCode == trueText;
            GlobalStatic._LocationPosFilePath = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LocationPosFilePath"));
            GlobalStatic._LocationDebug = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("LocationDebug")) == trueText;
            // The four location margins fall back to 0 and are never written back.
            GlobalStatic._LocationLeft = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("LocationLeft"), 0);
            GlobalStatic._LocationTop = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("LocationTop"), 0);
            GlobalStatic._LocationRight = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("LocationRight"), 0);
            GlobalStatic._LocationBottom = Exetension.ToIntGlobal(XmlHelper.XmlGetPath("LocationBottom"), 0);
            int locationType = Exetension.ToIntGlobal(Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(5582))), 0);
            // Only values above 5 reset to 0. For example, 8 becomes "0", while -1 is kept as
            // "-1". The type is stored as text.
            if (locationType > 5)
            {
                locationType = 0;
            }
            GlobalStatic._LocationType = locationType.ToString();
            string logMoneyWindowKeys = Exetension.ToStringGlobal(XmlHelper.XmlGetPath(LookupString(5610)));
            if (string.IsNullOrWhiteSpace(logMoneyWindowKeys))
            {
                logMoneyWindowKeys = falseText;
                SetSetUpIniValue(LookupString(5610), logMoneyWindowKeys);
            }
            GlobalStatic._LogMoneyWindowKeys = logMoneyWindowKeys == trueText;
            string isSaveJietu = Exetension.ToStringGlobal(XmlHelper.XmlGetPath("isSaveJietu"));
            // A blank value is written as trueText, so saving screenshots starts out on.
            if (string.IsNullOrWhiteSpace(isSaveJietu))
            {
                isSaveJietu = trueText;
                SetSetUpIniValue("isSaveJietu", isSaveJietu);
            }
            GlobalStatic._isSaveJietu = isSaveJietu == trueText;
        }
    }
}
