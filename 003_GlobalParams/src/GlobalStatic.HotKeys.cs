/*
 * Keeps process-wide settings in static backing fields behind properties whose setters persist
 * each change through ConfigInfo. The settings are a serial scanner name, several flags, two
 * integer options, a hotkey map list and fourteen M_HotKey entries. Hotkey setters compare the old
 * and new entry by the text GetHotKeyCode builds from command and key. Only when that text differs
 * do they replace the field and store the text under the matching SettingKeys entry. Every hotkey
 * getter re-applies a tag from ResolveStringKey on each read, and nine of the fourteen also
 * overwrite Cmd with a fixed EnumCommand before returning.
 */
using System.Collections.Generic;
using M_Model;
using System.Windows.Forms;

namespace GlobalParams
{
    /// <summary>
    /// 该类存放常量，访问时不用实例化
    /// </summary>
    public partial class GlobalStatic
    {

        #region 配置属性

        /// <summary>
        /// 串口条码枪名称
        /// </summary>
        protected internal static string _SerialPortScanCodeName;
        public static string SerialPortScanCodeName
        {
            get
            {
                return _SerialPortScanCodeName;
            }
            set
            {


                // Only a changed name is stored, so assigning the same string again writes
                // nothing. The field is replaced before the config write runs.
                if (_SerialPortScanCodeName != value)
                {
                    _SerialPortScanCodeName = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_SerialPortScanCodeName, value);
                }


            }
        }

        /// <summary>
        /// 扫码直接收银
        /// </summary>
        protected internal static bool _ScanCodeAutoPay;
        public static bool ScanCodeAutoPay
        {
            get
            {
                return _ScanCodeAutoPay;
            }
            set
            {
                if (_ScanCodeAutoPay != value)
                {
                    _ScanCodeAutoPay = value;
                    // Booleans are persisted as lowercase "true" or "false" text, not through
                    // bool.ToString, which would give "True" or "False".
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_ScanCodeAutoPay, value ? "true" : "false");
                }
            }
        }


        /// <summary>
        /// Builds the text that both change detection and storage use: the integer value of Cmd, a
        /// comma, then the integer value of Key. For example, a Cmd with value 3 and a Key with
        /// value 112 give "3,112". Any other members of M_HotKey play no part, so two entries that
        /// differ only there compare as equal.
        /// </summary>
        public static string GetHotKeyCode(M_HotKey _hotKey)
        {
            return (int)_hotKey.Cmd + "," + (int)_hotKey.Key;

        }

        #region 成员

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeysReceiveMoeny;
        public static M_HotKey KeysReceiveMoeny
        {
            get
            {
                // Each read first re-applies the tag resolved from key 6882. It then overwrites
                // Cmd with the cashier command, so the returned entry carries that command
                // whatever Cmd was assigned.
                SetHotKeyTag(_KeysReceiveMoeny, ResolveStringKey(6882));
                _KeysReceiveMoeny.Cmd = EnumCommand.收银台;
                return _KeysReceiveMoeny;
            }
            set
            {
                // Comparison goes through GetHotKeyCode, so a different Cmd alone counts as a
                // change, even though the getter pins Cmd again on the next read.
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeysReceiveMoeny))
                {
                    _KeysReceiveMoeny = value;
                    // The config holds the code text, such as "3,112", not the object itself.
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeysReceiveMoeny, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeysOrderDetail;
        public static M_HotKey KeysOrderDetail
        {
            get
            {
                // Tag re-applied on every read, and Cmd is pinned to the order-detail command
                // before returning.
                SetHotKeyTag(_KeysOrderDetail, ResolveStringKey(6890));
                _KeysOrderDetail.Cmd = EnumCommand.订单详情;
                return _KeysOrderDetail;
            }
            set
            {
                // An entry with the same Cmd and Key integers as the current one is ignored
                // entirely, so neither the field nor the config changes.
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeysOrderDetail))
                {
                    _KeysOrderDetail = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeysOrderDetail, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyJiaojieban;
        public static M_HotKey KeyJiaojieban
        {
            get
            {
                // This getter only refreshes the tag and returns Cmd exactly as it was stored.
                SetHotKeyTag(_KeyJiaojieban, ResolveStringKey(6902));
                return _KeyJiaojieban;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyJiaojieban))
                {
                    // Field replaced first, then the code text is written under kgc_KeyJiaojieban.
                    _KeyJiaojieban = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyJiaojieban, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyHideShowKeyBoard;
        public static M_HotKey KeyHideShowKeyBoard
        {
            get
            {
                // Tag only; Cmd is left as assigned, so the command stored for this key decides
                // what it triggers.
                SetHotKeyTag(_KeyHideShowKeyBoard, ResolveStringKey(6912));
                return _KeyHideShowKeyBoard;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyHideShowKeyBoard))
                {
                    _KeyHideShowKeyBoard = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyHideShowKeyBoard, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyLockPort;
        public static M_HotKey KeyLockPort
        {
            get
            {
                // Cmd is forced to the lock-screen command on every read, whatever Cmd the
                // assigned entry carried.
                SetHotKeyTag(_KeyLockPort, ResolveStringKey(6934));
                _KeyLockPort.Cmd = EnumCommand.锁定屏幕;
                return _KeyLockPort;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyLockPort))
                {
                    _KeyLockPort = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyLockPort, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyOpenTool;
        public static M_HotKey KeyOpenTool
        {
            get
            {
                // Pinned to the tool command after the tag is refreshed.
                SetHotKeyTag(_KeyOpenTool, ResolveStringKey(6946));
                _KeyOpenTool.Cmd = EnumCommand.工具;
                return _KeyOpenTool;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyOpenTool))
                {
                    _KeyOpenTool = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyOpenTool, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyNumberOne;
        public static M_HotKey KeyNumberOne
        {
            get
            {
                // No Cmd pinning here, so the stored Cmd is part of what the config keeps and what
                // the getter returns.
                SetHotKeyTag(_KeyNumberOne, ResolveStringKey(6958));
                return _KeyNumberOne;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyNumberOne))
                {
                    _KeyNumberOne = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyNumberOne, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyNumberTwo;
        public static M_HotKey KeyNumberTwo
        {
            get
            {
                // Same pattern as KeyNumberOne, with its own tag key and its own config key,
                // kgc_KeyNumberTwo.
                SetHotKeyTag(_KeyNumberTwo, ResolveStringKey(6974));
                return _KeyNumberTwo;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyNumberTwo))
                {
                    _KeyNumberTwo = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyNumberTwo, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyReFundPage;
        public static M_HotKey KeyReFundPage
        {
            get
            {
                // Cmd forced to the refund command on each read.
                SetHotKeyTag(_KeyReFundPage, ResolveStringKey(6990));
                _KeyReFundPage.Cmd = EnumCommand.退款;
                return _KeyReFundPage;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyReFundPage))
                {
                    _KeyReFundPage = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyReFundPage, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeySumPage;
        public static M_HotKey KeySumPage
        {
            get
            {
                // Cmd forced to the business-statistics command on each read.
                SetHotKeyTag(_KeySumPage, ResolveStringKey(6998));
                _KeySumPage.Cmd = EnumCommand.营业统计;
                return _KeySumPage;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeySumPage))
                {
                    _KeySumPage = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeySumPage, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyCloseForm;
        public static M_HotKey KeyCloseForm
        {
            get
            {
                // Cmd forced to the close-cashier command on each read.
                SetHotKeyTag(_KeyCloseForm, ResolveStringKey(7010));
                _KeyCloseForm.Cmd = EnumCommand.关闭收银台;
                return _KeyCloseForm;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyCloseForm))
                {
                    _KeyCloseForm = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyCloseForm, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyReceiveMoeny;
        /// <summary>
        /// This is a separate field and config key from KeysReceiveMoeny, and unlike that one its
        /// getter does not pin Cmd.
        /// </summary>
        public static M_HotKey KeyReceiveMoeny
        {
            get
            {
                SetHotKeyTag(_KeyReceiveMoeny, ResolveStringKey(7024));
                return _KeyReceiveMoeny;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyReceiveMoeny))
                {
                    _KeyReceiveMoeny = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyReceiveMoeny, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyOpenSet;
        public static M_HotKey KeyOpenSet
        {
            get
            {
                // Cmd forced to the settings command on each read.
                SetHotKeyTag(_KeyOpenSet, ResolveStringKey(7042));
                _KeyOpenSet.Cmd = EnumCommand.设置;
                return _KeyOpenSet;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyOpenSet))
                {
                    _KeyOpenSet = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyOpenSet, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        protected internal static M_HotKey _KeyDetailPort;
        public static M_HotKey KeyDetailPort
        {
            get
            {
                // Cmd forced to the client-detail command on each read.
                SetHotKeyTag(_KeyDetailPort, ResolveStringKey(7054));
                _KeyDetailPort.Cmd = EnumCommand.客户端详情;
                return _KeyDetailPort;
            }
            set
            {
                if (GetHotKeyCode(value) != GetHotKeyCode(_KeyDetailPort))
                {
                    _KeyDetailPort = value;
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_KeyDetailPort, GetHotKeyCode(value));
                }
            }
        }

        /// <summary>
        /// 热键映射
        /// </summary>
        protected internal static List<M_HotKey_Map> _M_HotKey_Maps;
        public static List<M_HotKey_Map> M_HotKey_Maps
        {
            get
            {
                return _M_HotKey_Maps;
            }
            set
            {
                // There is no change check, so every assignment, even of the same list instance,
                // hands the whole list to SetM_HotKey_Maps. The list is saved before the field is
                // replaced, so if the save throws, the old list stays in memory. The getter
                // returns the live list, so editing it in place changes memory without saving;
                // reassigning is what persists it.
                ConfigInfo.SetM_HotKey_Maps(value);
                _M_HotKey_Maps = value;
            }
        }

        /// <summary>
        /// 自动开机启动
        /// </summary>
        protected internal static bool _IsAutoRun;
        public static bool IsAutoRun
        {
            get
            {
                return _IsAutoRun;
            }
            set
            {
                // Persist first, then update the field, so a throwing write leaves the previous
                // flag in memory.
                if (value != _IsAutoRun)
                {
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_IsAutoRun, value ? "true" : "false");
                    _IsAutoRun = value;
                }
            }
        }

        /// <summary>
        /// 进程保护
        /// </summary>
        protected internal static bool _IsProtectProcess;
        public static bool IsProtectProcess
        {
            get
            {
                return _IsProtectProcess;
            }
            set
            {
                // Same save-then-assign order as IsAutoRun, with a lowercase text value.
                if (_IsProtectProcess != value)
                {
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_IsProtectProcess, value ? "true" : "false");
                    _IsProtectProcess = value;
                }
            }
        }

        /// <summary>
        /// 浮动按钮显示或隐藏
        /// </summary>
        protected internal static int _IsXuanfuSizeType;
        public static int IsXuanfuSizeType
        {
            get
            {
                return _IsXuanfuSizeType;
            }
            set
            {
                if (_IsXuanfuSizeType != value)
                {
                     // The int is passed straight to an int-accepting SetConfigValue overload
                     // rather than converted to text here.
                     ConfigInfo.SetConfigValue(SettingKeys.kgc_IsXuanfuSizeType, value);
                     _IsXuanfuSizeType = value;
                }
            }
        }


        /// <summary>
        /// 启动语音服务
        /// </summary>
        protected internal static bool _IsStartVoliceService;
        public static bool IsStartVoliceService
        {
            get
            {
                return _IsStartVoliceService;
            }
            set
            {
                // Written as lowercase "true"/"false" before the field changes.
                if (_IsStartVoliceService != value)
                {
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_IsStartVoliceService, value ? "true" : "false");
                    _IsStartVoliceService = value;
                }
            }
        }


        /// <summary>
        /// 播报语音类型
        /// </summary>
        protected internal static int _SoundType;
        public static int SoundType
        {
            get
            {
                return _SoundType;
            }
            set
            {
                if (_SoundType != value)
                {
                    // Passed as an int like IsXuanfuSizeType; no range is checked, so any integer
                    // is stored.
                    ConfigInfo.SetConfigValue(SettingKeys.kgc_SoundType, value);
                    _SoundType = value;
                }
            }
        }

        #endregion

        #endregion
    }
}
