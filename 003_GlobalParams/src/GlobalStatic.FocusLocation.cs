/*
 * Defines static settings on GlobalStatic for delayed start, focus window and form matching,
 * printer width, pay code entry and location box edges, most of which are written to the setup ini
 * when they change. A persisting setter compares the new value with its backing field and calls
 * SaveIniString or SaveIniInt only when they differ, using an ini key looked up by number through
 * ResolveStringKey. Booleans are stored as one of two looked-up strings, key 990 for true and key
 * 1066 for false. SuspendProcessName, ShowMoneyWindow, UpdateFile, HideWelbenoWatingPngs,
 * HttpWebRequestTimeout and IsSavePicture only hold their value in memory. Because the fields are
 * static, every caller in the process shares one value per setting.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using M_Model;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>
        /// 延时启动时间 单位：秒
        /// </summary>
        public static Int32 DelayedStartTime
        {
            get
            {
                return GlobalStatic._DelayedStartTime;
            }
            set
            {
                if (value != GlobalStatic._DelayedStartTime)
                {
                    // The ini is written before the field is updated; with the constructor default
                    // of 2, setting 2 writes nothing while setting 5 writes 5 once.
                    SaveIniInt(ResolveStringKey(4660), value);
                    GlobalStatic._DelayedStartTime = value;
                }
            }
        }
        /// <summary>
        /// The setter neither compares nor persists; it only replaces the field.
        /// </summary>
        public static String SuspendProcessName
        {
            get
            {
                return GlobalStatic.suspendProcessName;
            }
            set
            {
                GlobalStatic.suspendProcessName = value;
            }
        }
        /// <summary>
        /// 护士站定制登陆框封装 
        /// </summary>
        public static Rectangle? FocusPosition
        {
            get
            {
                return GlobalStatic._FocusPosition;
            }
            set
            {
                // Clearing writes an empty FocusPositon entry whether or not a rectangle was
                // stored before.
                if (value == null && GlobalStatic._FocusPosition != null)
                {
                    ConfigInfo.SetSetUpIni("FocusPositon", "");
                }
                else if (value == null)
                {
                    ConfigInfo.SetSetUpIni("FocusPositon", "");
                }
                else
                {
                    // A non-null value is stored as X,Y,Width,Height; a rectangle at 10,20 sized
                    // 300 by 40 becomes 10,20,300,40.
                    Rectangle rectangle = (Rectangle)value;
                    // A null field is first set to an empty rectangle so that the comparison below
                    // has an old value; as a result, setting a zero rectangle while nothing is
                    // stored writes no ini entry, though the field still takes the value.
                    if (GlobalStatic._FocusPosition == null)
                        GlobalStatic._FocusPosition = new Rectangle();
                    Rectangle old = (Rectangle)GlobalStatic._FocusPosition;
                    if (rectangle.X != old.X || rectangle.Y != old.Y || rectangle.Width != old.Width || rectangle.Height != old.Height)
                    {
                        // This key is a literal spelled FocusPositon rather than a string table
                        // lookup, so any reader of the entry has to use the same spelling.
                        ConfigInfo.SetSetUpIni("FocusPositon", rectangle.X + "," + rectangle.Y + "," + rectangle.Width + "," + rectangle.Height);
                    }
                }
                // Reached on every path, after any ini write.
                GlobalStatic._FocusPosition = value;
            }
        }

        /// <summary>
        /// 是否开启HOOK防抖动
        /// </summary>
        public static Boolean EnableHookEnter
        {
            get
            {
                return GlobalStatic._EnableHookEnter;
            }
            set
            {
                // Here the field changes before the ini write, and both happen only when the flag
                // actually flips.
                if (GlobalStatic._EnableHookEnter != value)
                {
                    GlobalStatic._EnableHookEnter = value;
                    SaveIniString(ResolveStringKey(4748), value ? ResolveStringKey(990) : ResolveStringKey(1066));
                }
            }
        }

        /// <summary>
        /// 根窗口类名
        /// </summary>
        public static String FormclassName_Read
        {
            get
            {
                return GlobalStatic._FormclassName_Read;
            }
            set
            {
                // Strings compare by value, and null differs from the empty default, so setting
                // null writes an entry; the field is assigned even when nothing was written.
                if (GlobalStatic._FormclassName_Read != value)
                {
                    SaveIniString(ResolveStringKey(4782), value);
                }
                GlobalStatic._FormclassName_Read = value;
            }
        }

        /// <summary>
        /// 表单位置
        /// </summary>
        public static String FormLoaction_Read
        {
            get
            {
                return GlobalStatic._FormLoaction_Read;
            }
            set
            {
                // Same write-on-change rule as FormclassName_Read, under its own ini key.
                if (GlobalStatic._FormLoaction_Read != value)
                {
                    SaveIniString(ResolveStringKey(4822), value);
                }
                GlobalStatic._FormLoaction_Read = value;
            }
        }

        /// <summary>
        /// 窗口标题
        /// </summary>
        public static String FormText_Read
        {
            get
            {
                return GlobalStatic._FormText_Read;
            }
            set
            {
                // Same write-on-change rule, storing the title text under its own key.
                if (GlobalStatic._FormText_Read != value)
                {
                    SaveIniString(ResolveStringKey(4860), value);
                }
                GlobalStatic._FormText_Read = value;
            }
        }

        /// <summary>
        /// 确定按钮在表单中Index
        /// </summary>
        public static String FormCindex_Read
        {
            get
            {
                return GlobalStatic._FormCindex_Read;
            }
            set
            {
                // Kept as text, not a number, and saved the same way as the other form fields.
                if (GlobalStatic._FormCindex_Read != value)
                {
                    SaveIniString(ResolveStringKey(4890), value);
                }
                GlobalStatic._FormCindex_Read = value;
            }
        }

        /// <summary>
        /// 表单位置误差范围
        /// </summary>
        public static Int32 FormErrorRange_Read
        {
            get
            {
                return GlobalStatic._FormErrorRange_Read;
            }
            set
            {
                // Integer value saved through SaveIniInt; the constructor starts it at 20.
                if (GlobalStatic._FormErrorRange_Read != value)
                {
                    SaveIniInt(ResolveStringKey(4972), value);
                }
                GlobalStatic._FormErrorRange_Read = value;
            }
        }

        /// <summary>
        /// 表单窗口显示状态
        /// </summary>
        public static String FormWindowDisplay_Read
        {
            get
            {
                return GlobalStatic._FormWindowDisplay_Read;
            }
            set
            {
                // Same write-on-change rule as the other form fields above.
                if (GlobalStatic._FormWindowDisplay_Read != value)
                {
                    SaveIniString(ResolveStringKey(4924), value);
                }
                GlobalStatic._FormWindowDisplay_Read = value;
            }
        }
        /// <summary>
        /// 是否显示金额窗口 true
        /// </summary>
        public static Boolean ShowMoneyWindow
        {
            get
            {
                return GlobalStatic.showMoneyWindow;
            }
            set
            {
                // Only the field changes; nothing reaches the ini.
                GlobalStatic.showMoneyWindow = value;
            }
        }
        /// <summary>
        ///升级时的的文件
        /// </summary>
        public static String UpdateFile
        {
            get
            {
                return GlobalStatic.updateFile;
            }
            set
            {
                // No ini write, so the value lasts only for this process.
                GlobalStatic.updateFile = value;
            }
        }
        /// <summary>
        /// 是否隐藏机顶盒Pngs true
        /// </summary>
        public static Boolean HideWelbenoWatingPngs
        {
            get
            {
                return GlobalStatic.hideWelbenoWatingPngs;
            }
            set
            {
                GlobalStatic.hideWelbenoWatingPngs = value;
            }
        }
        /// <summary>
        /// 连接Puy_Pro 超时时间
        /// </summary>
        public static Int32 HttpWebRequestTimeout
        {
            get
            {
                return GlobalStatic.httpWebRequestTimeout;
            }
            set
            {
                // Stored as given, with no range check and no persistence.
                GlobalStatic.httpWebRequestTimeout = value;
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示是否需要保存二维码
        /// </summary>
        public static Boolean IsSavePicture
        {
            get
            {
                return GlobalStatic._IsSavePicture;
            }
            set
            {
                // Unlike most settings here, changes to this flag are not written to the ini.
                GlobalStatic._IsSavePicture = value;
            }
        }

        /// <summary>
        /// 锁屏程序文件地址
        /// </summary>
        public static String FocusSoftPath
        {
            get
            {
                return GlobalStatic._FocusSoftPath;
            }
            set
            {
                // The ini is written only when the path text changes, but the field is assigned
                // every time.
                if (value != GlobalStatic._FocusSoftPath)
                {
                    SaveIniString(ResolveStringKey(5188), value);
                }
                GlobalStatic._FocusSoftPath = value;
            }
        }

        /// <summary>
        /// 设备窗口唯一信息(classRename,text,controlId)
        /// </summary>
        public static String FocusWindowClassInfo
        {
            get
            {
                return GlobalStatic._FocusWindowClassInfo;
            }
            set
            {
                if (value != GlobalStatic._FocusWindowClassInfo)
                {
                    // Written on change under its own key; the field is assigned whether or not it
                    // changed.
                    SaveIniString(ResolveStringKey(5014), value);
                }
                GlobalStatic._FocusWindowClassInfo = value;
            }
        }
        /// <summary>
        /// 商品集合项
        /// </summary>
        public static List<M_Goods> GoodsList
        {
            get
            {
                // A null field is replaced by a new empty list and that list is returned, so the
                // getter never returns null.
                if (goodsList == null)
                    return goodsList = new List<M_Goods>();
                return GlobalStatic.goodsList;
            }
            set
            {
                if (value == null)
                    GlobalStatic.goodsList = new List<M_Goods>();
                GlobalStatic.goodsList = value;
            }
        }

        /// <summary>
        /// 是否是无护士站模式
        /// </summary>
        public static Boolean IsNoFocusMode
        {
            get
            {
                return GlobalStatic._IsNoFocusMode;
            }
            set
            {
                if (GlobalStatic._IsNoFocusMode != value)
                {
                    // The field is updated first and the ini write follows, only when the mode
                    // actually flips.
                    GlobalStatic._IsNoFocusMode = value;
                    SaveIniString(ResolveStringKey(5218), value ? ResolveStringKey(990) : ResolveStringKey(1066));
                }
            }
        }

        public static Boolean FocusPosionClose
        {
            get
            {
                return GlobalStatic._FocusPosionClose;
            }
            set
            {
                if (GlobalStatic._FocusPosionClose != value)
                {
                    // Written as the true or false string only when the flag changes.
                    GlobalStatic._FocusPosionClose = value;
                    SaveIniString(ResolveStringKey(5248), value ? ResolveStringKey(990) : ResolveStringKey(1066));
                }
            }
        }

        /// <summary>
        /// 日志记录请求地址
        /// </summary>
        public static Boolean LogUrlAddress
        {
            get
            {
                return GlobalStatic._LogUrlAddress;
            }
            set
            {
                if (GlobalStatic._LogUrlAddress != value)
                {
                    // Same pattern: field first, then the ini write, only on a change.
                    GlobalStatic._LogUrlAddress = value;
                    SaveIniString(ResolveStringKey(5284), value ? ResolveStringKey(990) : ResolveStringKey(1066));
                }
            }
        }

        public static Int32 PrinterWidth
        {
            get
            {
                return GlobalStatic._PrinterWidth;
            }
            set
            {
                // Only 57 and 80 are accepted; any other width, such as 58 or 0, becomes 57 before
                // the change check, so with the default of 57 such a value writes nothing.
                if (value != 57 && value != 80)
                    value = 57;
                if (GlobalStatic._PrinterWidth != value)
                {
                    GlobalStatic._PrinterWidth = value;
                    SaveIniInt(ResolveStringKey(5314), value);
                }
            }
        }

        /// <summary>
        /// 是否手动输入支付码
        /// </summary>
        public static Boolean ManuallyEnterPayCode
        {
            get
            {
                return GlobalStatic._ManuallyEnterPayCode;
            }
            set
            {
                if (GlobalStatic._ManuallyEnterPayCode != value)
                {
                    // Persisted as the true or false string only on a real change.
                    GlobalStatic._ManuallyEnterPayCode = value;
                    SaveIniString(ResolveStringKey(5350), value ? ResolveStringKey(990) : ResolveStringKey(1066));
                }
            }
        }

        /// <summary>
        /// 定位程序文件地址
        /// </summary>
        public static String LocationPosFilePath
        {
            get
            {
                return GlobalStatic._LocationPosFilePath;
            }
            set
            {
                // Returns early when unchanged, so an equal path neither writes the ini nor
                // reassigns the field.
                if (value == GlobalStatic._LocationPosFilePath)
                    return;
                SaveIniString(ResolveStringKey(5394), value);
                GlobalStatic._LocationPosFilePath = value;
            }
        }

        /// <summary>
        /// 定位程序DEBUG模式
        /// </summary>
        public static Boolean LocationDebug
        {
            get
            {
                return GlobalStatic._LocationDebug;
            }
            set
            {
                if (GlobalStatic._LocationDebug != value)
                {
                    // Here the ini write comes before the field update, the reverse of the order
                    // in IsNoFocusMode.
                    SaveIniString(ResolveStringKey(5436), value ? ResolveStringKey(990) : ResolveStringKey(1066));
                }
                GlobalStatic._LocationDebug = value;
            }
        }

        /// <summary>
        /// 定位框左侧位置
        /// </summary>
        public static Int32 LocationLeft
        {
            get
            {
                return GlobalStatic._LocationLeft;
            }
            set
            {
                // Each of the four location edges is saved as an integer under its own key and
                // starts at 0 from the static constructor; nothing checks that left stays below
                // right or top below bottom.
                if (GlobalStatic._LocationLeft != value)
                {
                    SaveIniInt(ResolveStringKey(5466), value);
                }
                GlobalStatic._LocationLeft = value;
            }
        }

        /// <summary>
        /// 定位框顶部位置
        /// </summary>
        public static Int32 LocationTop
        {
            get
            {
                return GlobalStatic._LocationTop;
            }
            set
            {
                // Top edge, with the same write-on-change rule as LocationLeft.
                if (GlobalStatic._LocationTop != value)
                {
                    SaveIniInt(ResolveStringKey(5494), value);
                }
                GlobalStatic._LocationTop = value;
            }
        }

        /// <summary>
        /// 定位框右侧位置
        /// </summary>
        public static Int32 LocationRight
        {
            get
            {
                return GlobalStatic._LocationRight;
            }
            set
            {
                // Right edge, saved under its own key only when it changes.
                if (GlobalStatic._LocationRight != value)
                {
                    SaveIniInt(ResolveStringKey(5520), value);
                }
                GlobalStatic._LocationRight = value;
            }
        }

        /// <summary>
        /// 定位框底部位置
        /// </summary>
        public static Int32 LocationBottom
        {
            get
            {
                return GlobalStatic._LocationBottom;
            }
            set
            {
                // Bottom edge, saved the same way as the other three.
                if (GlobalStatic._LocationBottom != value)
                {
                    SaveIniInt(ResolveStringKey(5550), value);
                }
                GlobalStatic._LocationBottom = value;
            }
        }

        /// <summary>
        /// 定位框位置类型
        /// </summary>
        public static String LocationType
        {
            get
            {
                return GlobalStatic._LocationType;
            }
            set
            {
                // Compared and written by string value, unlike the four integer edges.
                if (value != GlobalStatic._LocationType)
                {
                    SaveIniString(ResolveStringKey(5582), value);
                }
                GlobalStatic._LocationType = value;
            }
        }
    }
}
