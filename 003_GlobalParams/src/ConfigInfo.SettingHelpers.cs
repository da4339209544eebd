/*
 * Gives the settings loader a second set of object-typed helpers: wrappers for strings, lists,
 * enumerators and files, plus setters that copy parsed values into GlobalStatic fields. A further
 * layer forwards to those first-level helpers: SetConfigValue, the Parse, Apply and Load methods,
 * and DisturbImages. Those chains end in a GlobalStatic member, a framework call or a ConfigInfo
 * settings method. CopyFolder is the one recursive routine; it mirrors a directory tree by copying
 * files and then descending into subdirectories.
 */
namespace GlobalParams
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using M_Model;
	
	public partial class ConfigInfo
	{
		/// <summary>
		/// Pairs with GetNodeListEnumerator and GetArrayEnumerator. It returns false once the
		/// sequence is exhausted, and Current must not be read after that.
		/// </summary>
		internal static bool AdvanceEnumerator(object d)
		{
			return ((IEnumerator)d).MoveNext();
		}
		
		/// <summary>
		/// Both list helpers accept only a List&lt;string&gt;; any other list type fails the cast.
		/// </summary>
		internal static int GetListCount(object d)
		{
			return ((List<string>)d).Count;
		}
		
		internal static object ListToArray(object d)
		{
			return ((List<string>)d).ToArray();
		}
		
		internal static object ReadIniString(object d)
		{
			return GetSetUpIni((string)d);
		}
		
		internal static int ObjectToInt(object d)
		{
			return Exetension.ObjectToInt(d);
		}
		
		/// <summary>
		/// string.LastIndexOf(string) compares using the current culture and returns -1 when o is
		/// absent. For example, a/b/c searched for / gives 3.
		/// </summary>
		internal static int LastIndexOfString(object d, object o)
		{
			return ((string)d).LastIndexOf((string)o);
		}
		
		internal static int GetStringLength(object d)
		{
			return ((string)d).Length;
		}
		
		/// <summary>
		/// Substring takes a start index and a length, not an end index. abcdef with 2 and 3 gives
		/// cde, and a range past the end throws ArgumentOutOfRangeException.
		/// </summary>
		internal static object GetSubstring(object d, int o, int t)
		{
			return ((string)d).Substring(o, t);
		}
		
		internal static object ConcatThreeStrings(object d, object o, object t)
		{
			return string.Concat((string)d, (string)o, (string)t);
		}
		
		/// <summary>
		/// Directory.GetFiles returns only top-level files, as full paths when d is absolute.
		/// Subfolders come from GetSubDirectories.
		/// </summary>
		internal static object GetFilePaths(object d)
		{
			return Directory.GetFiles((string)d);
		}
		
		internal static object ConcatStrings(object d)
		{
			return string.Concat((string[])d);
		}
		
		internal static object GetSubDirectories(object d)
		{
			return ((DirectoryInfo)d).GetDirectories();
		}
		
		internal static void CopyFolderTo(object d, object o)
		{
			CopyFolder((string)d, (string)o);
		}
		
		/// <summary>
		/// String == and != compare ordinally and case-sensitively, and two nulls count as equal.
		/// </summary>
		internal static bool IsNotEqualString(object d, object o)
		{
			return (string)d != (string)o;
		}
		
		internal static object Md5Decrypt(object d)
		{
			return EncryptApp.MD5Decrypt((string)d);
		}
		
		/// <summary>
		/// Split keeps empty entries, so a,,b split on a comma yields three items with an empty
		/// middle one. SplitByStrings can drop such entries through StringSplitOptions.
		/// </summary>
		internal static object SplitByChars(object d, object o)
		{
			return ((string)d).Split((char[])o);
		}
		
		internal static bool IsNullOrEmptyString(object d)
		{
			return string.IsNullOrEmpty((string)d);
		}
		
		internal static object GetAppStartPath()
		{
			return GlobalStatic.AppStartPath;
		}
		
		internal static object GetAppDataPath()
		{
			return GlobalStatic.AppData;
		}
		
		internal static void SetIsFirstLogin(bool value)
		{
			GlobalStatic.IsFirstLogin = value;
		}
		
		internal static Point ToPoint(object d)
		{
			return ParsePoint(d);
		}
		
		/// <summary>
		/// Reads the named setting as text and passes it, together with _default, to the
		/// ToIntGlobal extension through the GetSetUpIni overload below.
		/// </summary>
		internal static int ReadIniInt(object d, int _default)
		{
			return GetSetUpIni((string)d, _default);
		}
		
		internal static bool IsEqualString(object d, object o)
		{
			return (string)d == (string)o;
		}
		
		internal static object TrimString(object d)
		{
			return ((string)d).Trim();
		}
		
		/// <summary>
		/// Uses the integer overload of SetSetUpIni, as SetConfigValue(string, int) also does.
		/// </summary>
		internal static void WriteIniInt(object d, int nodeValue)
		{
			SetSetUpIni((string)d, nodeValue);
		}
		
		internal static object GetHotKeyByName(object d)
		{
			return GetHotKey((string)d);
		}
		
		internal static int ToIntGlobal(object d)
		{
			return Exetension.ToIntGlobal((string)d);
		}
		
		internal static object ReadIniStringOrNull(object d)
		{
			return GetSetUpIniOrNull((string)d);
		}
		
		internal static Rectangle ToRectangle(object d)
		{
			return ParseRectangle(d);
		}
		
		internal static object GetRefundMoneyTemplate()
		{
			return GlobalStatic.RefundMoneyTemplate;
		}
		
		internal static object GetPaySuccessTemplate()
		{
			return GlobalStatic.PaySuccessTemplate;
		}
		
		internal static object GetShiftTemplate()
		{
			return GlobalStatic.ShiftTemplate;
		}
		
		internal static object GetSumStatisticsTemplate()
		{
			return GlobalStatic.SumStasticsTemplate;
		}
		
		/// <summary>
		/// Encoding.GetEncoding throws ArgumentException for an unknown name. SetPrinterEncoding
		/// casts its argument to Encoding, so it expects a value such as the one returned here.
		/// </summary>
		internal static object GetEncoding(object d)
		{
			return Encoding.GetEncoding((string)d);
		}
		
		internal static void SetCodeReturnRegex(object d)
		{
			GlobalStatic.CodeReturnRegex = (string)d;
		}
		
		internal static DisturbImage ToDisturbImage(object d)
		{
			return FindDisturbImage(d);
		}
		
		internal static void SetNeverUpdate(bool value)
		{
			GlobalStatic.NeverUpdate = value;
		}
		
		internal static void SetLogHttpPostRaw(bool value)
		{
			GlobalStatic.LogHttpPostRaw = value;
		}
		
		internal static void SetIgnoreScanCodeRegex(object d)
		{
			GlobalStatic.IgnoreScanCodeRegex = (string)d;
		}
		
		/// <summary>
		/// StartsWith(string) and ToLower use the current culture, so their results can vary with
		/// the machine's regional settings.
		/// </summary>
		internal static bool StartsWithString(object d, object o)
		{
			return ((string)d).StartsWith((string)o);
		}
		
		internal static void SetSuspendProcessName(object d)
		{
			GlobalStatic.SuspendProcessName = (string)d;
		}
		
		internal static void SetHideWelbenoWatingPngs(bool value)
		{
			GlobalStatic.HideWelbenoWatingPngs = value;
		}
		
		internal static void SetHttpWebRequestTimeout(int value)
		{
			GlobalStatic.HttpWebRequestTimeout = value;
		}
		
		internal static int GetHttpWebRequestTimeout()
		{
			return GlobalStatic.HttpWebRequestTimeout;
		}
		
		/// <summary>
		/// Together with GetEnumValues, this is used by DisturbImages to list every member of the
		/// DisturbImage enum.
		/// </summary>
		internal static Type GetTypeFromHandle(RuntimeTypeHandle d)
		{
			return Type.GetTypeFromHandle(d);
		}
		
		internal static object GetEnumValues(Type d)
		{
			return Enum.GetValues(d);
		}
		
		internal static object GetArrayEnumerator(object d)
		{
			return ((Array)d).GetEnumerator();
		}
		
		internal static object ToLowerString(object d)
		{
			return ((string)d).ToLower();
		}
		
		/// <summary>
		/// t decides whether empty pieces between adjacent separators are kept or removed.
		/// </summary>
		internal static object SplitByStrings(object d, object o, StringSplitOptions t)
		{
			return ((string)d).Split((string[])o, t);
		}
		
		internal static object GetHotKeyByNames(object d)
		{
			return GetHotKey((string[])d);
		}
		
		internal static bool IsKeyModifiers(Keys _key)
		{
			return Exetension.IsKeyModifiers(_key);
		}
		
		/// <summary>
		/// The three M_HotKey setters write RealKeyModifier, KeyModifier and Key separately. The
		/// saved key-map XML holds only RealKeyModifier and Key, not KeyModifier.
		/// </summary>
		internal static void SetRealKeyModifier(object d, Keys o)
		{
			((M_HotKey)d).RealKeyModifier = o;
		}
		
		internal static KeyModifiers GetKeyModifier(Keys _key)
		{
			return Exetension.GetKeyModifier(_key);
		}
		
		internal static void SetKeyModifier(object d, KeyModifiers o)
		{
			((M_HotKey)d).KeyModifier = o;
		}
		
		internal static void SetHotKeyValue(object d, Keys o)
		{
			((M_HotKey)d).Key = o;
		}
		
		internal static void SetIgnoreVersion(object d)
		{
			GlobalStatic.IgnoreVersion = (string)d;
		}
		
		internal static void SetVersionUpdate(object d)
		{
			GlobalStatic.VersionUpdate = (string)d;
		}
		
		internal static void SetProxyIP(object d)
		{
			GlobalStatic.ProxyIP = (string)d;
		}
		
		internal static void SetIsRecordPWD(bool value)
		{
			GlobalStatic.IsRecordPWD = value;
		}
		
		internal static void SetIsAutoLogin(bool value)
		{
			GlobalStatic.IsAutoLogin = value;
		}
		
		internal static void SetScanCodeAutoMoneyPage(bool value)
		{
			GlobalStatic.ScanCodeAutoMoneyPage = value;
		}
		
		internal static void SetReceiveMoneyPageScanCodeAutoReceive(bool value)
		{
			GlobalStatic.ReceiveMoneyPageScanCodeAutoReceive = value;
		}
		
		internal static void SetEnableUsbScanCode(bool value)
		{
			GlobalStatic.EnableUsbScanCode = value;
		}
		
		internal static void SetScanCodeTimeOut(int value)
		{
			GlobalStatic.ScanCodeTimeOut = value;
		}
		
		internal static void SetEnableSerialPortScanCode(bool value)
		{
			GlobalStatic.EnabelSerialPortScanCode = value;
		}
		
		internal static void SetSerialPortScanCodeName(object d)
		{
			GlobalStatic.SerialPortScanCodeName = (string)d;
		}
		
		/// <summary>
		/// SetKeysReceiveMoney writes KeysReceiveMoeny, while SetKeyReceiveMoney below writes the
		/// separate KeyReceiveMoeny field; the two are not interchangeable.
		/// </summary>
		internal static void SetKeysReceiveMoney(object d)
		{
			GlobalStatic.KeysReceiveMoeny = (M_HotKey)d;
		}
		
		internal static void SetKeysOrderDetail(object d)
		{
			GlobalStatic.KeysOrderDetail = (M_HotKey)d;
		}
		
		internal static void SetKeyJiaojieban(object d)
		{
			GlobalStatic.KeyJiaojieban = (M_HotKey)d;
		}
		
		internal static void SetKeyHideShowKeyBoard(object d)
		{
			GlobalStatic.KeyHideShowKeyBoard = (M_HotKey)d;
		}
		
		internal static void SetKeyRefundPage(object d)
		{
			GlobalStatic.KeyReFundPage = (M_HotKey)d;
		}
		
		internal static void SetKeySumPage(object d)
		{
			GlobalStatic.KeySumPage = (M_HotKey)d;
		}
		
		internal static void SetKeyCloseForm(object d)
		{
			GlobalStatic.KeyCloseForm = (M_HotKey)d;
		}
		
		internal static void SetKeyReceiveMoney(object d)
		{
			GlobalStatic.KeyReceiveMoeny = (M_HotKey)d;
		}
		
		internal static void SetKeyOpenSet(object d)
		{
			GlobalStatic.KeyOpenSet = (M_HotKey)d;
		}
		
		internal static void SetKeyDetailPort(object d)
		{
			GlobalStatic.KeyDetailPort = (M_HotKey)d;
		}
		
		internal static void SetKeyNumberTwo(object d)
		{
			GlobalStatic.KeyNumberTwo = (M_HotKey)d;
		}
		
		internal static void SetIsProtectProcess(bool value)
		{
			GlobalStatic.IsProtectProcess = value;
		}
		
		internal static void SetXuanfuSizeType(int value)
		{
			GlobalStatic.IsXuanfuSizeType = value;
		}
		
		internal static void SetIsStartVoiceService(bool value)
		{
			GlobalStatic.IsStartVoliceService = value;
		}
		
		internal static void SetSoundType(int value)
		{
			GlobalStatic.SoundType = value;
		}
		
		internal static void SetReceiveSuccessAutoClose(bool value)
		{
			GlobalStatic.ReceiveSuccessAutoClose = value;
		}
		
		internal static void SetPrinterType(M_PrinterType value)
		{
			GlobalStatic.PrinterType = value;
		}
		
		internal static void SetLPTNumber(object d)
		{
			GlobalStatic.LPTNumber = (string)d;
		}
		
		internal static void SetPrinterPort(int value)
		{
			GlobalStatic.PrinterPort = value;
		}
		
		internal static void SetPrinterIP(object d)
		{
			GlobalStatic.PrinterIP = (string)d;
		}
		
		internal static void SetPayPrinterTime(int value)
		{
			GlobalStatic.PayPrinterTime = value;
		}
		
		internal static void SetRefundPrinterEnable(bool value)
		{
			GlobalStatic.RefundPrinterEnable = value;
		}
		
		internal static void SetRefundPrinterTime(int value)
		{
			GlobalStatic.RefundPrinterTime = value;
		}
		
		/// <summary>
		/// Takes a decimal, unlike the integer timing setters around it.
		/// </summary>
		internal static void SetCloseFormAutoTime(decimal value)
		{
			GlobalStatic.CloseFormAutoTime = value;
		}
		
		/// <summary>
		/// The cast fails unless d is an Encoding, such as the value returned by GetEncoding.
		/// </summary>
		internal static void SetPrinterEncoding(object d)
		{
			GlobalStatic.PrinterEncodeing = (Encoding)d;
		}
		
		internal static void SetIsPayWayBill(bool value)
		{
			GlobalStatic.IsPayWayBill = value;
		}
		
		internal static void SetCurrentMoneyRec(M_RecoginzeMoneyType value)
		{
			GlobalStatic.CurrentMoneyRec = value;
		}
		
		internal static void SetOCRX(int value)
		{
			GlobalStatic.OCRX = value;
		}
		
		internal static void SetOCRY(int value)
		{
			GlobalStatic.OCRY = value;
		}
		
		internal static void SetOCRWidth(int value)
		{
			GlobalStatic.OCRWidth = value;
		}
		
		internal static void SetOCRHeight(int value)
		{
			GlobalStatic.OCRHeight = value;
		}
		
		internal static void SetOCRMillSecond(int value)
		{
			GlobalStatic.OCRMillSecond = value;
		}
		
		internal static void SetLedSerialPortMoney(object d)
		{
			GlobalStatic.LedSerialPortMoney = (string)d;
		}
		
		internal static void SetFormClassName(object d)
		{
			GlobalStatic.FormclassName = (string)d;
		}
		
		internal static void SetFormLocation(object d)
		{
			GlobalStatic.FormLoaction = (string)d;
		}
		
		internal static void SetFormText(object d)
		{
			GlobalStatic.FormText = (string)d;
		}
		
		internal static void SetFormCindex(object d)
		{
			GlobalStatic.FormCindex = (string)d;
		}
		
		internal static void SetFormErrorRange(int value)
		{
			GlobalStatic.FormErrorRange = value;
		}
		
		internal static void SetFormWindowDisplay(object d)
		{
			GlobalStatic.FormWindowDisplay = (string)d;
		}
		
		/// <summary>
		/// The _Read setters fill a second group of form fields, kept apart from those set by
		/// SetFormClassName through SetFormWindowDisplay.
		/// </summary>
		internal static void SetFormClassNameRead(object d)
		{
			GlobalStatic.FormclassName_Read = (string)d;
		}
		
		internal static void SetFormLocationRead(object d)
		{
			GlobalStatic.FormLoaction_Read = (string)d;
		}
		
		internal static void SetFormTextRead(object d)
		{
			GlobalStatic.FormText_Read = (string)d;
		}
		
		internal static void SetFormCindexRead(object d)
		{
			GlobalStatic.FormCindex_Read = (string)d;
		}
		
		internal static void SetFormErrorRangeRead(int value)
		{
			GlobalStatic.FormErrorRange_Read = value;
		}
		
		internal static void SetFormWindowDisplayRead(object d)
		{
			GlobalStatic.FormWindowDisplay_Read = (string)d;
		}
		
		internal static void SetFormTimeRead(int value)
		{
			GlobalStatic.FormTimeRead = value;
		}
		
		internal static void SetVirtualPortNameIn(object d)
		{
			GlobalStatic.VirtualPortNameIn = (string)d;
		}
		
		/// <summary>
		/// The In and Out port names and baud rates are stored as two independent pairs.
		/// </summary>
		internal static void SetVirtualPortBaudRateIn(int value)
		{
			GlobalStatic.VirtualPortBaurateIn = value;
		}
		
		internal static void SetVirtualPortNameOut(object d)
		{
			GlobalStatic.VirtualPortNameOut = (string)d;
		}
		
		internal static void SetVirtualPortBaudRateOut(int value)
		{
			GlobalStatic.VirtualPortBaurateOut = value;
		}
		
		internal static void SetReceiveMoneyVisible(bool value)
		{
			GlobalStatic.ReceiveMoenyVisable = value;
		}
		
		internal static void SetPaidSendKeyTimeout(int value)
		{
			GlobalStatic.Paid_sendkey_timeout = value;
		}

		/// <summary>
		/// Both overloads pass straight to SetSetUpIni; the argument type picks the SetSetUpIni
		/// overload at compile time.
		/// </summary>
		internal static void SetConfigValue(string key, string value)
		{
			SetSetUpIni(key, value);
		}
		
		internal static void SetConfigValue(string key, int value)
		{
			SetSetUpIni(key, value);
		}
		
		/// <summary>
		/// The stored text is read first, and the conversion that uses _default happens inside
		/// ToIntGlobal.
		/// </summary>
		internal static int GetSetUpIni(string nodeName, int _default)
		{
			return GetSetUpIni(nodeName).ToIntGlobal(_default);
		}
		
		internal static object GetStartupDirectory()
		{
			return GetAppStartPath();
		}
		
		internal static object GetLegacyDirectory()
		{
			return GetAppDataPath();
		}
		
		/// <summary>
		/// Forwards through SetIsFirstLogin, so the value ends up in GlobalStatic.IsFirstLogin.
		/// </summary>
		internal static void SetConfigFileMissing(bool value)
		{
			SetIsFirstLogin(value);
		}
		
		/// <summary>
		/// Trim removes only leading and trailing whitespace. d must be a string, and a null d
		/// throws NullReferenceException.
		/// </summary>
		internal static object NormalizeValue(object d)
		{
			return TrimString(d);
		}
		
		internal static int ParseInt(string d)
		{
			return ToIntGlobal(d);
		}
		
		internal static DisturbImage ParseDisturbImage(string d)
		{
			return ToDisturbImage(d);
		}
		
		/// <summary>
		/// Enum.GetValues returns a new array on each read, sorted by the members' underlying
		/// values. A member added to DisturbImage appears here without any code change.
		/// </summary>
		internal static Array DisturbImages
		{
			get { return (Array)GetEnumValues(typeof(DisturbImage)); }
		}
		
		internal static bool IsSameText(object d, object o)
		{
			return IsEqualString(d, o);
		}
		
		internal static void ApplyNeverUpdate(bool value)
		{
			SetNeverUpdate(value);
		}
		
		internal static void ApplyLogHttpPostRaw(bool value)
		{
			SetLogHttpPostRaw(value);
		}
		
		internal static void ApplyHideWelbenoWatingPngs(bool value)
		{
			SetHideWelbenoWatingPngs(value);
		}
		
		internal static void ApplyIgnoreScanCodeRegex(string d)
		{
			SetIgnoreScanCodeRegex(d);
		}
		
		internal static void ApplySuspendProcessName(object d)
		{
			SetSuspendProcessName(d);
		}
		
		internal static void ApplyHttpWebRequestTimeout(int value)
		{
			SetHttpWebRequestTimeout(value);
		}
		
		internal static int CurrentHttpWebRequestTimeout()
		{
			return GetHttpWebRequestTimeout();
		}
		
		//启动时读取(没有则写入默认)四个票据模板
		internal static void LoadRefundMoneyTemplate()
		{
			// The returned template is discarded; the call is made only for what evaluating the
			// GlobalStatic property does.
			GetRefundMoneyTemplate();
		}
		
		internal static void LoadPaySuccessTemplate()
		{
			GetPaySuccessTemplate();
		}
		
		internal static void LoadShiftTemplate()
		{
			GetShiftTemplate();
		}
		
		internal static void LoadSumStatisticsTemplate()
		{
			GetSumStatisticsTemplate();
		}
		
		/// <summary>
		/// Mirrors source into destination. Files overwrite same-named targets, and each
		/// subdirectory is then copied into a folder of the same name. For example, a source
		/// holding x.txt and folder b puts x.txt under destination and recurses with source b and
		/// destination b.
		/// </summary>
		internal static void CopyFolder(string source, string destination)
		{
			// The target folder is created first so File.Copy has somewhere to write.
			// CreateDirectory also creates any missing parent folders.
			if (!Directory.Exists(destination))
			{
				Directory.CreateDirectory(destination);
			}
			// A missing source folder makes GetFiles throw DirectoryNotFoundException before any
			// file is copied.
			foreach (string file in (string[])GetFilePaths(source))
			{
				// Passing true overwrites existing files. Path.GetFileName keeps only the name, so
				// each file lands directly under destination.
				File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
			}
			foreach (DirectoryInfo dir in (DirectoryInfo[])GetSubDirectories(new DirectoryInfo(source)))
			{
				// Recursion depth follows the folder depth of source, one call per subdirectory.
				CopyFolder(dir.FullName, Path.Combine(destination, dir.Name));
			}
		}
	}
}
