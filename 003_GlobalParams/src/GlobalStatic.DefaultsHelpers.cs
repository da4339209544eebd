/*
 * Holds the process-wide defaults and the small helper methods of the static GlobalStatic settings
 * class. The static constructor runs once, before any static member of GlobalStatic is first used,
 * and assigns a default to each backing field. Some defaults come from ResolveStringKey, which
 * reads string objects out of StringTable.LookupStrings by integer key. Most helpers take and
 * return object and cast inside, so a value of the wrong type throws InvalidCastException.
 * Settings reach storage through ConfigInfo: SaveIniString and SaveIniInt write setup ini entries
 * and LoadSetUpIni reads them, while ReadTicketSetFile and WriteTicketSetFile round-trip ticket
 * settings through BinaryFormatter files.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Forms;
using M_Model;
using System.Runtime.Serialization.Formatters.Binary;
namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>
        /// 初始化配置项
        /// </summary>
        static GlobalStatic()
        {
            // Both steps have empty bodies, so these calls do nothing now; anything added to them
            // would run before any default below is assigned.
            RunShutdownStep();
            RunStartupStep();
            // Defaults go straight into the backing fields rather than through the public
            // properties, so no setup ini entry is written here; setters such as DelayedStartTime
            // compare against these values and persist only a later, different assignment.
            isLoggedIn = false;
            isLocked = false;
            isFirstLogin = true;
            isStoreSelected = false;
            _IgnoreVersion = "";
            appStartFile = "";
            appDataPath = string.Empty;
            appLocationHook = "";
            _ProxyPort = 9600;
            _LoginType = 0;
            _UserName = "";
            _UserPwd = "";
            _LoginInfo = "";
            _IsRecordPWD = false;
            _IsAutoLogin = false;
            currentUser = new M_People();
            _ScanCodeAutoMoneyPage = false;
            _ReceiveMoneyPageScanCodeAutoReceive = false;
            _EnableUsbScanCode = false;
            _ScanCodeTimeOut = 50;
            _EnabelSerialPortScanCode = false;
            // The serial scan port name default is a string table entry rather than a literal, as
            // are the regex, time format and host defaults further down.
            _SerialPortScanCodeName = (string)ResolveStringKey(12730);
            _ScanCodeAutoPay = false;

            // Each hot key is built the same way: a new M_HotKey, its key set through
            // SetHotKeyKey, then stored in its field.
            M_HotKey receiveMoneyKey = new M_HotKey();
            SetHotKeyKey(receiveMoneyKey, Keys.F1);
            _KeysReceiveMoeny = receiveMoneyKey;

            M_HotKey orderDetailKey = new M_HotKey();
            SetHotKeyKey(orderDetailKey, Keys.F2);
            _KeysOrderDetail = orderDetailKey;

            M_HotKey jiaojiebanKey = new M_HotKey();
            SetHotKeyKey(jiaojiebanKey, Keys.F3);
            _KeyJiaojieban = jiaojiebanKey;

            M_HotKey hideShowKeyBoardKey = new M_HotKey();
            SetHotKeyKey(hideShowKeyBoardKey, Keys.Tab);
            _KeyHideShowKeyBoard = hideShowKeyBoardKey;

            M_HotKey lockPortKey = new M_HotKey();
            SetHotKeyKey(lockPortKey, Keys.F5);
            _KeyLockPort = lockPortKey;

            M_HotKey openToolKey = new M_HotKey();
            SetHotKeyKey(openToolKey, Keys.F6);
            _KeyOpenTool = openToolKey;

            M_HotKey numberOneKey = new M_HotKey();
            SetHotKeyKey(numberOneKey, Keys.F7);
            _KeyNumberOne = numberOneKey;

            M_HotKey numberTwoKey = new M_HotKey();
            SetHotKeyKey(numberTwoKey, Keys.Escape);
            _KeyNumberTwo = numberTwoKey;

            M_HotKey reFundPageKey = new M_HotKey();
            SetHotKeyKey(reFundPageKey, Keys.F8);
            _KeyReFundPage = reFundPageKey;

            M_HotKey sumPageKey = new M_HotKey();
            SetHotKeyKey(sumPageKey, Keys.F9);
            _KeySumPage = sumPageKey;

            // The close-form key is the only default that also gets a modifier, added after the
            // key on the same M_HotKey instance.
            M_HotKey closeFormKey = new M_HotKey();
            SetHotKeyKey(closeFormKey, Keys.F4);
            SetHotKeyModifier(closeFormKey, KeyModifiers.Alt);
            _KeyCloseForm = closeFormKey;

            M_HotKey receiveMoenyKey = new M_HotKey();
            SetHotKeyKey(receiveMoenyKey, Keys.F11);
            _KeyReceiveMoeny = receiveMoenyKey;

            M_HotKey openSetKey = new M_HotKey();
            SetHotKeyKey(openSetKey, Keys.F12);
            _KeyOpenSet = openSetKey;

            M_HotKey detailPortKey = new M_HotKey();
            SetHotKeyKey(detailPortKey, Keys.Return);
            _KeyDetailPort = detailPortKey;

            _IsAutoRun = false;
            _IsProtectProcess = true;
            _IsXuanfuSizeType = 0;
            _IsStartVoliceService = false;
            _SoundType = 0;
            _SoundSpeed = 0;
            _SoundAlipay = 1;
            _SoundWX = 0;
            _SoundYunShanFu = 0;
            _ReceiveSuccessAutoClose = false;
            _CloseFormAutoTime = 1M;
            _printerType = M_PrinterType.Normall;
            _LPTNumber = "";
            _PrinterPort = 9100;
            _PrinterIP = "";
            _PayPrintEnable = false;
            _PayPrinterTime = 1;
            _RefundPrinterEnable = false;
            _RefundPrinterTime = 1;
            // The encoding name comes from the string table; if that lookup yields null or an
            // empty string, GetEncodingByName falls back to gb2312.
            _PrinterEncodeing = (Encoding)GetEncodingByName(ResolveStringKey(3958));
            _IsPayWayBill = false;
            _OCRX = 0;
            _OCRY = 0;
            _OCRWidth = 0;
            _OCRHeight = 0;
            _OCRMillSecond = 1000;
            _LedSerialPortTimeOut = 20;
            _LedSerialPortMoney = "";
            _SerailMoitorSRegex = (string)ResolveStringKey(12742);
            _FormControlPosionNew = Point.Empty;
            _FormControlRectangleNew = Rectangle.Empty;
            _FormControlClassNameNew = "";
            _FormControlPatrentRectangleNew = Rectangle.Empty;
            _FormControlParentClassNameNew = "";
            _FormControlParentTextNew = "";
            _FormclassName = "";
            _FormLoaction = "";
            _FormText = "";
            _FormCindex = "";
            _FormErrorRange = 20;
            _FormWindowDisplay = "";
            _FormTimeRead = 1000;
            _ClearTablesTongyong = new List<M_ClearTable>();
            _ClearTableZhifubao = new List<M_ClearTable>();
            _ClearTableWeChat = new List<M_ClearTable>();
            _ClearTableYunshanfu = new List<M_ClearTable>();
            _VirtualPortNameIn = "";
            _VirtualPortBaurateIn = 9600;
            _VirtualPortNameOut = "";
            _VirtualPortBaurateOut = 9600;
            _ReceiveMoenyVisable = false;
            _RegisterCode = "";
            _Paid_sendkey_timeout = 100;
            _KeyBoardScanJiaqiangRegex = "";
            _KeyBoardType = M_KeyBoardType.IBM;
            refundMoneyTemplate = "";
            paySuccessTemplate = "";
            shiftTemplate = "";
            sumStasticsTemplate = "";
            _formateTime = (string)ResolveStringKey(12806);
            // The three ticket settings start as null here.
            payTicketSet = null;
            refundTicketSet = null;
            jiaojiebanTicketSet = null;
            _CodeReturnRegex = (string)ResolveStringKey(12848);
            _URLHost = (string)ResolveStringKey(12882);
            _IsUpdateNext = true;
            // IntPtr.Zero stands for no window handle, and the process id starts at 0.
            focusWindowHandle = IntPtr.Zero;
            currentProcessId = 0;
            _LedReginizeMoneyCommand = false;
            _KeyBoardDebug = false;
            _LastLoginRoleID = "";
            _LastLoginRoleName = "";
            _LastLoginShopNo = "";
            _LastLoginShopName = "";
            _TransPrinterEnable = 0;
            _TransPrinterIPOrCom = "";
            _TransBaurateOrPort = 9600;
            _FormReginzeMoneyExt = 1;
            _ImageOCRDisturb = DisturbImage.None;
            _isPayEnable = true;
            payEnded = true;
            _ColorMoney_OCR = null;
            _IsChengyi6 = false;
            _USBScanCodeAtPayment = false;
            _IgnoreScanCodeRegex = "";
            _DelayedStartUP = false;
            _DelayedStartName = "";
            _DelayedStartTime = 2;
            _FocusPosition = null;
            _EnableHookEnter = false;
            _FormclassName_Read = "";
            _FormLoaction_Read = "";
            _FormText_Read = "";
            _FormCindex_Read = "";
            _FormErrorRange_Read = 20;
            _FormWindowDisplay_Read = "";
            _IsSavePicture = false;
            _FocusSoftPath = "";
            _FocusWindowClassInfo = "";
            goodsList = new List<M_Goods>();
            _IsNoFocusMode = true;
            _FocusPosionClose = true;
            _LogUrlAddress = false;
            _PrinterWidth = 57;
            // Records the local time at which the static constructor ran.
            LastUpdateTime = GetCurrentTime();
            _ManuallyEnterPayCode = true;
            _LocationPosFilePath = "";
            _LocationDebug = true;
            _LocationLeft = 0;
            _LocationTop = 0;
            _LocationRight = 0;
            _LocationBottom = 0;
            _LogMoneyWindowKeys = false;
            appLogImageFolder = "";
            imageIndex = 0;
        }

        /// <summary>
        /// Compares by string value after casting, so two separate instances with the same
        /// characters count as equal; two nulls give false, and a non-string argument throws
        /// InvalidCastException.
        /// </summary>
        internal static bool IsStringNotEqual(object left, object right)
        {
            return (string)left != (string)right;
        }

        /// <summary>
        /// Returns whatever StringTable.LookupStrings.GetStringObject gives for the integer key;
        /// callers cast it to string or pass it on as an ini key.
        /// </summary>
        internal static object ResolveStringKey(int key)
        {
            return StringTable.LookupStrings.GetStringObject(key);
        }

        /// <summary>
        /// Casts both arguments to string and writes the value under the setup ini key through
        /// ConfigInfo.SetSetUpIni.
        /// </summary>
        internal static void SaveIniString(object key, object value)
        {
            ConfigInfo.SetSetUpIni((string)key, (string)value);
        }

        /// <summary>
        /// Expects a FileInfo and returns its parent DirectoryInfo boxed as object; GetFullName can
        /// then turn it into a path string.
        /// </summary>
        internal static object GetFileDirectory(object file)
        {
            return ((FileInfo)file).Directory;
        }

        /// <summary>
        /// Accepts any FileSystemInfo, so both FileInfo and DirectoryInfo work; returns the
        /// absolute path.
        /// </summary>
        internal static object GetFullName(object info)
        {
            return ((FileSystemInfo)info).FullName;
        }

        /// <summary>
        /// Path.Combine returns path2 alone when path2 is rooted, so a folder combined with an
        /// absolute file path yields just that file path.
        /// </summary>
        internal static object CombinePaths(object path1, object path2)
        {
            return Path.Combine((string)path1, (string)path2);
        }

        /// <summary>
        /// Directory.Exists returns false for a null or invalid path rather than throwing.
        /// </summary>
        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        /// <summary>
        /// Directory.CreateDirectory also creates missing parent folders and leaves an existing
        /// folder as it is; the DirectoryInfo it returns is boxed as object.
        /// </summary>
        internal static object CreateDirectoryPath(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        /// <summary>
        /// True for null, for an empty string and for a string of only whitespace such as spaces or
        /// tabs.
        /// </summary>
        internal static bool IsBlank(object value)
        {
            return string.IsNullOrWhiteSpace((string)value);
        }

        internal static bool IsUserLoggedIn()
        {
            return IsLogin;
        }

        internal static bool IsStoreSelected()
        {
            return IsSelectedStore;
        }

        /// <summary>
        /// Integer overload of ConfigInfo.SetSetUpIni, used by numeric settings such as the
        /// location edges and the delayed start time.
        /// </summary>
        internal static void SaveIniInt(object key, int nodeValue)
        {
            ConfigInfo.SetSetUpIni((string)key, nodeValue);
        }

        /// <summary>
        /// Sets the user name on the M_People instance in place, so anyone holding the same object
        /// sees the change.
        /// </summary>
        internal static void SetPersonUserName(object person, object userName)
        {
            ((M_People)person).UserName = (string)userName;
        }

        /// <summary>
        /// readonly fixes this reference after type initialisation, but it does not stop the shared
        /// instance itself from changing.
        /// </summary>
        public static readonly StringTable.LookupStrings FileMapCenter = new StringTable.LookupStrings();

        internal static void RunShutdownStep()
        {
        }

        internal static void RunStartupStep()
        {
        }

        /// <summary>
        /// Forwards to ConfigInfo.SetHotKeyValue; the static constructor sets every default hot key
        /// through this method.
        /// </summary>
        internal static void SetHotKeyKey(object hotKey, Keys key)
        {
            ConfigInfo.SetHotKeyValue(hotKey, key);
        }

        /// <summary>
        /// In the static constructor only the close-form key uses this, to add Alt.
        /// </summary>
        internal static void SetHotKeyModifier(object hotKey, KeyModifiers modifier)
        {
            ConfigInfo.SetKeyModifier(hotKey, modifier);
        }

        /// <summary>
        /// Writes the text into the hot key's Tag after casting both arguments.
        /// </summary>
        internal static void SetHotKeyTag(object hotKey, object text)
        {
            ((M_HotKey)hotKey).Tag = (string)text;
        }

        /// <summary>
        /// A whitespace-only name does not count as empty here and is passed through unchanged.
        /// </summary>
        internal static object GetEncodingByName(object name)
        {
            //编码名为空时用 InitalParm 的默认编码 gb2312
            return ConfigInfo.GetEncoding(string.IsNullOrEmpty((string)name) ? "gb2312" : name);
        }

        /// <summary>
        /// Local time, not UTC.
        /// </summary>
        internal static DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Reads a setup ini entry by key; the counterpart of SaveIniString and SaveIniInt.
        /// </summary>
        internal static object LoadSetUpIni(object key)
        {
            return ConfigInfo.GetSetUpIni((string)key);
        }

        /// <summary>
        /// Stores the password string on the M_People exactly as it is passed in.
        /// </summary>
        internal static void SetPassword(object person, object pwd)
        {
            ((M_People)person).Pwd = (string)pwd;
        }

        /// <summary>
        /// Both paths are read from ConfigInfo on each call rather than cached in this class.
        /// </summary>
        internal static object GetPrinterTemplatePath()
        {
            return ConfigInfo.PrinterTemplatePath;
        }

        internal static object GetDataSavePath()
        {
            return ConfigInfo.DataSavePath;
        }

        /// <summary>
        /// These accessors let callers holding plain object values read and write M_TicketSet and
        /// M_PayTicketSetItem fields; an argument of another type throws InvalidCastException.
        /// </summary>
        internal static void SetTicketOverContent(object set, object text)
        {
            ((M_TicketSet)set).OverContent = (string)text;
        }

        internal static object GetTicketOverContent(object set)
        {
            return ((M_TicketSet)set).OverContent;
        }

        internal static void SetPrinterShopName(object set, object text)
        {
            ((M_TicketSet)set).PrinterShopName = (string)text;
        }

        internal static object GetPrinterShopName(object set)
        {
            return ((M_TicketSet)set).PrinterShopName;
        }

        internal static void SetPayItemName(object item, object text)
        {
            ((M_PayTicketSetItem)item).Name = (string)text;
        }

        internal static object GetPayItemName(object item)
        {
            return ((M_PayTicketSetItem)item).Name;
        }

        internal static void SetPayItemChecked(object item, bool value)
        {
            ((M_PayTicketSetItem)item).Checked = value;
        }

        internal static bool GetPayItemChecked(object item)
        {
            return ((M_PayTicketSetItem)item).Checked;
        }

        /// <summary>
        /// 读取保存的票据设置文件
        /// </summary>
        internal static object ReadTicketSetFile(object path)
        {
            // FileMode.Open throws FileNotFoundException when the file is absent; the stream is
            // closed once Deserialize returns, and the caller receives the object graph untyped.
            using (FileStream fs = new FileStream((string)path, FileMode.Open, FileAccess.Read))
            {
                return new BinaryFormatter().Deserialize(fs);
            }
        }

        /// <summary>
        /// 保存票据设置到文件
        /// </summary>
        internal static void WriteTicketSetFile(object path, object value)
        {
            // FileMode.Create replaces any existing file; the value's type and its members have to
            // be marked serializable or BinaryFormatter throws SerializationException.
            using (FileStream fs = new FileStream((string)path, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(fs, value);
            }
        }

        /// <summary>
        /// Persists through ConfigInfo, whereas the static constructor only resets the in-memory
        /// _IgnoreVersion field.
        /// </summary>
        internal static void SetIgnoreVersion(object version)
        {
            ConfigInfo.SetIgnoreVersion(version);
        }

        /// <summary>
        /// Application.ProductVersion reads the version from the entry assembly's attributes.
        /// </summary>
        internal static object GetProductVersion()
        {
            return Application.ProductVersion;
        }
    }
}
