/*
 * Holds process-wide settings and session state in static fields, with public properties over
 * them. Most setters for stored settings first compare the new value with the backing field. Only
 * when it differs do they update the field and write the value to the setup INI through
 * SaveIniString or SaveIniInt, so repeated assignments cause no writes. Session flags such as
 * login, store selection and lock live only in memory. The path properties derive folders from
 * AppStartFile and AppData, so those two must be assigned before AppStartPath or AppDataWelbeno is
 * read. The UserName and UserPwd setters also push their values into CurrentUser.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Timers;
using M_Model;
namespace GlobalParams
{
	public partial class GlobalStatic
	{
		/// <summary>
		/// Backs IsLogin and is one of the two flags IsCanPayAndShow requires; it starts false and
		/// is never written to the INI.
		/// </summary>
		private static bool isLoggedIn = false;
		public static string IgnoreVersion
		{
			get { return _IgnoreVersion; }
			set
			{
				// A null value is saved to the INI as an empty string, but the field keeps null,
				// so a later read returns null rather than "".
				if (value != _IgnoreVersion)
				{
					_IgnoreVersion = value;
					GlobalStatic.SaveIniString("IgnoreVersion", (value ?? ""));
				}
			}
		}
		private static bool isLocked = false;
		private static bool isFirstLogin = false;
		private static bool isStoreSelected = false;
		/// <summary>
		/// The underscore fields back the stored properties; assigning one directly changes the
		/// in-memory value without any INI write.
		/// </summary>
		protected internal static string _IgnoreVersion;
		private static string appStartFile;
		private static string appDataPath;
		private static string appLocationHook;
		protected internal static int _ProxyPort;
		protected internal static string _ProxyIP;
		protected internal static int _LoginType;
		protected internal static string _UserName;
		protected internal static string _UserPwd;
		protected internal static string _LoginInfo;
		protected internal static bool _IsRecordPWD;
		protected internal static bool _IsAutoLogin;
		private static string versionUpdate;
		protected internal static bool _ScanCodeAutoMoneyPage;
		protected internal static bool _ReceiveMoneyPageScanCodeAutoReceive;
		protected internal static bool _EnableUsbScanCode;
		protected internal static int _ScanCodeTimeOut;
		protected internal static bool _EnabelSerialPortScanCode;
		protected internal static Point _FormControlPosionNew;
		protected internal static Rectangle _FormControlRectangleNew;
		protected internal static string _FormControlClassNameNew;
		protected internal static Rectangle _FormControlPatrentRectangleNew;
		protected internal static string _FormControlParentClassNameNew;
		protected internal static string _FormControlParentTextNew;
		protected internal static string _FormclassName;
		protected internal static string _FormLoaction;
		protected internal static string _FormText;
		protected internal static string _FormCindex;
		protected internal static int _FormErrorRange;
		protected internal static string _FormWindowDisplay;
		protected internal static int _FormTimeRead;
		protected internal static List<M_Model.M_ClearTable> _ClearTablesTongyong;
		protected internal static List<M_Model.M_ClearTable> _ClearTableZhifubao;
		protected internal static List<M_Model.M_ClearTable> _ClearTableWeChat;
		protected internal static List<M_Model.M_ClearTable> _ClearTableYunshanfu;
		protected internal static string _VirtualPortNameIn;
		protected internal static int _VirtualPortBaurateIn;
		protected internal static string _VirtualPortNameOut;
		protected internal static int _VirtualPortBaurateOut;
		protected internal static bool _ReceiveMoenyVisable;
		protected internal static string _RegisterCode;
		protected internal static int _Paid_sendkey_timeout;
		protected internal static string _KeyBoardScanJiaqiangRegex;
		protected internal static M_Model.M_KeyBoardType _KeyBoardType;
		public static string AppStartPath
		{
			get
			{
				// Computed on each read from the full start file path, so "C:\App\pos.exe" gives
				// "C:\App"; FileInfo throws if AppStartFile has not been assigned yet.
				return new FileInfo(appStartFile).DirectoryName;
			}
		}
		public static string AppStartFile
		{
			get
			{
				return appStartFile;
			}
			set
			{
				appStartFile = value;
			}
		}
		public static string AppData
		{
			get
			{
				return appDataPath;
			}
			set
			{
				appDataPath = value;
			}
		}
		public static string AppDataWelbeno
		{
			get
			{
				// Every read rebuilds the path under AppData and creates the folder when it is
				// missing, so callers can write into the returned folder at once.
				string text = (string)GlobalStatic.CombinePaths(appDataPath, GlobalStatic.ResolveStringKey(6834));
				if (!GlobalStatic.DirectoryExists(text))
				{
					GlobalStatic.CreateDirectoryPath(text);
				}
				return text;
			}
		}
		public static string AppLocationhook
		{
			get
			{
				// Cached after the first read; because the check is IsNullOrEmpty, an empty result
				// would be rebuilt on every read.
				if (string.IsNullOrEmpty(appLocationHook))
				{
					appLocationHook = (string)GlobalStatic.CombinePaths("LocationhookPath", "");
				}
				return appLocationHook;
			}
		}
		public static string VersionUpdate
		{
			get { return versionUpdate; }
			set { versionUpdate = value; }
		}
		private static string refundMoneyTemplate;
		private static string paySuccessTemplate;
		private static string shiftTemplate;
		private static string sumStasticsTemplate;
		public static string _formateTime;
		private static M_Model.M_TicketSet payTicketSet;
		private static M_Model.M_TicketSet refundTicketSet;
		private static M_Model.M_TicketSet jiaojiebanTicketSet;
		protected internal static string _CodeReturnRegex;
		protected internal static string _URLHost;
		protected internal static bool _IsUpdateNext;
		private static IntPtr focusWindowHandle;
		private static int currentProcessId;
		protected internal static bool _LedReginizeMoneyCommand;
		protected internal static bool _KeyBoardDebug;
		protected internal static string _LastLoginRoleID;
		protected internal static string _LastLoginRoleName;
		protected internal static string _LastLoginShopNo;
		protected internal static string _LastLoginShopName;
		protected internal static int _TransPrinterEnable;
		protected internal static string _TransPrinterIPOrCom;
		protected internal static int _TransBaurateOrPort;
		protected internal static int _FormReginzeMoneyExt;
		protected internal static M_Model.DisturbImage _ImageOCRDisturb;
		protected internal static bool _isPayEnable;
		private static bool payEnded;
		protected internal static Color? _ColorMoney_OCR;
		protected internal static bool _IsChengyi6;
		protected internal static bool _USBScanCodeAtPayment;
		protected internal static string _IgnoreScanCodeRegex;
		protected internal static bool _DelayedStartUP;
		protected internal static string _DelayedStartName;
		protected internal static int _DelayedStartTime;
		protected static Rectangle? _FocusPosition;
		protected internal static bool _EnableHookEnter;
		protected internal static string _FormclassName_Read;
		protected internal static string _FormLoaction_Read;
		protected internal static string _FormText_Read;
		protected internal static string _FormCindex_Read;
		protected internal static int _FormErrorRange_Read;
		protected internal static string _FormWindowDisplay_Read;
		protected internal static bool _IsSavePicture;
		protected internal static string _FocusSoftPath;
		protected internal static string _FocusWindowClassInfo;
		private static List<M_Model.M_Goods> goodsList;
		protected internal static bool _IsNoFocusMode;
		protected internal static bool _FocusPosionClose;
		protected internal static bool _LogUrlAddress;
		protected internal static int _PrinterWidth;
		public static DateTime LastUpdateTime;
		protected internal static bool _ManuallyEnterPayCode;
		protected internal static string _LocationPosFilePath;
		protected internal static bool _LocationDebug;
		protected internal static int _LocationLeft;
		protected internal static int _LocationTop;
		protected internal static int _LocationRight;
		protected internal static int _LocationBottom;
		protected internal static string _LocationType;
		protected internal static bool _LogMoneyWindowKeys;
		private static string appLogImageFolder;
		private static int imageIndex;
		private static string appStartDriveCache;
		protected internal static bool _isSaveJietu;
		private static string commandString;
		private static string shopNumber;
		private static string shopName;
		private static IntPtr mainWindowHandle;
		private static bool neverUpdateFlag;
		private static bool logHttpPostRawFlag;
		private static string[] ignoreList;
		private static string suspendProcessName;
		private static bool showMoneyWindow;
		private static string updateFile;
		private static bool hideWelbenoWatingPngs;
		private static int httpWebRequestTimeout;
		private static bool isPendingReady;
		public static string CommandString
		{
			get { return commandString; }
			set { commandString = value; }
		}
		public static bool IsCanPayAndShow
		{
			get
			{
				// True only when both a store has been selected and the user is logged in; either
				// flag being false blocks the combined state.
				return GlobalStatic.IsSelectedStore && GlobalStatic.IsLogin;
			}
		}
		public static bool IsSelectedStore
		{
			get { return isStoreSelected; }
			set { isStoreSelected = value; }
		}
		public static bool IsFirstLogin
		{
			get { return isFirstLogin; }
			set { isFirstLogin = value; }
		}
		public static bool IsLock
		{
			get
			{
				return isLocked;
			}
			set { isLocked = value; }
		}
		public static bool IsLogin { get { return isLoggedIn; } set { isLoggedIn = value; } }
		public static int ProxyPort
		{
			get { return _ProxyPort; }
			set
			{
				// Compares against the raw field, so assigning the current port again writes
				// nothing to the INI.
				if (_ProxyPort != value)
				{
					_ProxyPort = value;
					GlobalStatic.SaveIniInt("ProxyPort", value);
				}
			}
		}
		public static string ProxyIP
		{
			get
			{
				return _ProxyIP;
			}
			set
			{
				// Same change-then-save rule as ProxyPort, with null stored in the INI as an empty
				// string.
				if (value != _ProxyIP)
				{
					_ProxyIP = value;
					GlobalStatic.SaveIniString("ProxyIP", (value ?? ""));
				}
			}
		}
		public static int LoginType
		{
			get
			{
				return _LoginType;
			}
			set
			{
				if (_LoginType != value)
				{
					_LoginType = value;
					GlobalStatic.SaveIniInt("LoginType", value);
				}
			}
		}
		public static string UserName
		{
			get
			{
				return _UserName;
			}
			set
			{
				if (value != _UserName)
				{
					// Unlike ProxyIP, null is passed on unchanged to both the CurrentUser update
					// and the INI write; the user object is updated before the INI write.
					_UserName = value;
					GlobalStatic.SetPersonUserName(currentUser, value);
					GlobalStatic.SaveIniString("UserName", value);
				}
			}
		}
		public static string UserPwd
		{
			get { return _UserPwd; }
			set
			{
				// The password is kept in the INI only while recording is enabled or LoginType is
				// 1, and only written when it differs from the field.
				if (_IsRecordPWD || _LoginType == 1)
				{
					if (value != _UserPwd)
					{
						GlobalStatic.SaveIniString("UserPwd", value);
					}
				}
				else if (!GlobalStatic.IsBlank(GlobalStatic.LoadSetUpIni("UserPwd")))
				{
					GlobalStatic.SaveIniString("UserPwd", "");
				}
				// Unlike the other setters, the field and CurrentUser are updated on every
				// assignment, even when the value is unchanged or was not written to the INI.
				_UserPwd = value;
				GlobalStatic.SetPassword(currentUser, value);
			}
		}
		public static string LoginInfo
		{
			get { return _LoginInfo; }
			set
			{
				if (value != _LoginInfo)
				{
					_LoginInfo = value;
					GlobalStatic.SaveIniString("LoginInfo", value);
				}
			}
		}
		public static bool IsRecordPWD
		{
			get { return _IsRecordPWD; }
			set
			{
				if (_IsRecordPWD != value)
				{
					_IsRecordPWD = value;
					// Booleans are stored as the text "true" or "False" rather than as an int; the
					// same pair is used by every boolean setter in this class.
					GlobalStatic.SaveIniString("IsRecordPWD", value ? "true" : "False");
				}
			}
		}
		public static bool IsAutoLogin
		{
			get
			{
				return _IsAutoLogin;
			}
			set
			{
				if (_IsAutoLogin != value)
				{
					_IsAutoLogin = value;
					GlobalStatic.SaveIniString("IsAutoLogin", value ? "true" : "False");
				}
			}
		}
		public static string ShopNumber
		{
			get
			{
				return shopNumber;
			}
			set { shopNumber = value; }
		}
		public static string ShopName
		{
			get
			{
				return shopName;
			}
			set
			{
				shopName = value;
			}
		}
		/// <summary>
		/// Shared with the UserName and UserPwd setters, which copy their new values into this
		/// object, so it should be assigned before those properties are set.
		/// </summary>
		private static M_Model.M_People currentUser;
		public static M_Model.M_People CurrentUser
		{
			get
			{
				return currentUser;
			}
			set
			{
				currentUser = value;
			}
		}
		public static bool ScanCodeAutoMoneyPage
		{
			get
			{
				return _ScanCodeAutoMoneyPage;
			}
			set
			{
				if (_ScanCodeAutoMoneyPage != value)
				{
					_ScanCodeAutoMoneyPage = value;
					GlobalStatic.SaveIniString("ScanCodeAutoMoneyPage", (value ? "true" : "False"));
				}
			}
		}
		public static bool ReceiveMoneyPageScanCodeAutoReceive
		{
			get
			{
				return _ReceiveMoneyPageScanCodeAutoReceive;
			}
			set
			{
				if (_ReceiveMoneyPageScanCodeAutoReceive != value)
				{
					_ReceiveMoneyPageScanCodeAutoReceive = value;
					GlobalStatic.SaveIniString("ReceiveMoneyPageScanCodeAutoReceive", (value ? "true" : "False"));
				}
			}
		}
		public static bool EnableUsbScanCode
		{
			get
			{
				return _EnableUsbScanCode;
			}
			set
			{
				if (value != _EnableUsbScanCode)
				{
					_EnableUsbScanCode = value;
					GlobalStatic.SaveIniString("EnableUsbScanCode", value ? "true" : "False");
				}
			}
		}
		public static int ScanCodeTimeOut
		{
			get
			{
				// Any value below 10, including the default 0, is replaced by 50 in the field
				// only, not in the INI; for example, a loaded 5 reads back as 50 while the INI
				// still holds 5.
				if (_ScanCodeTimeOut < 10)
				{
					_ScanCodeTimeOut = 50;
				}
				return _ScanCodeTimeOut;
			}
			set
			{
				// The comparison uses the field after any replacement in the getter, so once 50
				// has been substituted, assigning 50 writes nothing to the INI.
				if (_ScanCodeTimeOut != value)
				{
					_ScanCodeTimeOut = value;
					GlobalStatic.SaveIniInt("ScanCodeTimeOut", value);
				}
			}
		}
		public static bool EnabelSerialPortScanCode
		{
			get
			{
				return _EnabelSerialPortScanCode;
			}
			set
			{
				// Same change-then-save rule as the other scan code switches; the key name matches
				// the field name as spelled.
				if (_EnabelSerialPortScanCode != value)
				{
					_EnabelSerialPortScanCode = value;
					GlobalStatic.SaveIniString("EnabelSerialPortScanCode", (value ? "true" : "False"));
				}
			}
		}
	}
}
