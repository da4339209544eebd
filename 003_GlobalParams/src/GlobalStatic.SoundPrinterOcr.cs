/*
 * Holds sound, printer, receipt-printing, OCR region and LED serial settings as static fields, and
 * each setter writes the new value to an ini store under a fixed or resolved key. Most integers go
 * through SaveIniInt. PrinterPort and LedSerialPortTimeOut are saved as ToString text, booleans
 * become "true"/"false" text, and enums are stored by their integer value. Nearly every setter
 * skips the write on an equal value and saves before assigning the field. PrinterEncodeing and
 * LedSerialPortTimeOut instead assign the field on every call and save only on a change. A few ini
 * keys differ from their property names, so any reader of the ini must use the saved keys.
 */
using System.Text;

using M_Model;



namespace GlobalParams
{
    public partial class GlobalStatic
    {
        protected internal static int _SoundSpeed;
        /// <summary>
        /// 播放声音等待时间
        /// </summary>
        public static int SoundSpeed
        {
            get { return _SoundSpeed; }
            set
            {
                // An equal value skips the ini write entirely.
                if (_SoundSpeed != value)
                {
                    SaveIniInt("SoundSpeed", value);
                    _SoundSpeed = value;
                }
            }
        }

        protected internal static int _SoundAlipay;
        /// <summary>
        /// 播放声音支付宝
        /// </summary>
        public static int SoundAlipay
        {
            get { return _SoundAlipay; }
            set
            {
                if (_SoundAlipay != value)
                {
                    SaveIniInt("SoundAlipay", value);
                    _SoundAlipay = value;
                }
            }
        }

        protected internal static int _SoundWX;
        /// <summary>
        /// 播放声音微信
        /// </summary>
        public static int SoundWX
        {
            get { return _SoundWX; }
            set
            {
                if (_SoundWX != value)
                {
                    // Saved under "SoundWXPay", not "SoundWX", so ini readers must use that key.
                    SaveIniInt("SoundWXPay", value);
                    _SoundWX = value;
                }
            }
        }

        protected internal static int _SoundYunShanFu;
        public static int SoundYunShanFu
        {
            get { return _SoundYunShanFu; }
            set
            {
                // Ini write comes before the field update, so a throwing save leaves the previous
                // value in place.
                if (_SoundYunShanFu != value)
                {
                    SaveIniInt("SoundYunShanFu", value);
                    _SoundYunShanFu = value;
                }
            }
        }

        protected internal static bool _ReceiveSuccessAutoClose;
        /// <summary>
        /// 听到收钱即关闭UI界面
        /// </summary>
        public static bool ReceiveSuccessAutoClose
        {
            get { return _ReceiveSuccessAutoClose; }
            set
            {
                if (_ReceiveSuccessAutoClose != value)
                {
                    // Stored as lowercase text, the same form the other boolean settings use.
                    SaveIniString("ReceiveSuccessAutoClose", value ? "true" : "false");
                    _ReceiveSuccessAutoClose = value;
                }
            }
        }

        protected internal static decimal _CloseFormAutoTime;
        /// <summary>
        /// 听到收钱关闭UI界面时间
        /// </summary>
        public static decimal CloseFormAutoTime
        {
            get { return _CloseFormAutoTime; }
            set
            {
                // Any value at or below 0.001, including zero and negatives, is replaced by 1
                // before the change check. For example, setting 0 or -5 stores 1, while 0.5 is
                // kept as is.
                if (value <= new decimal(0.001))
                {
                    value = new decimal(1);
                }
                if (_CloseFormAutoTime != value)
                {
                    // The key is resolved through ResolveStringKey(2184). The value is written
                    // with decimal.ToString(), which uses the current culture's decimal separator,
                    // so 1.5 may be saved as "1,5" under some cultures.
                    SaveIniString(ResolveStringKey(2184), value.ToString());
                    _CloseFormAutoTime = value;
                }
            }
        }

        protected internal static M_PrinterType _printerType;
        public static M_PrinterType PrinterType
        {
            get { return _printerType; }
            set
            {
                if (_printerType != value)
                {
                    // The enum is saved as its integer text; for example, a member with value 2 is
                    // stored as "2".
                    SaveIniString("printerType", ((int)value).ToString());
                    _printerType = value;
                }
            }
        }

        protected internal static string _LPTNumber;
        public static string LPTNumber
        {
            get { return _LPTNumber; }
            set
            {
                if (_LPTNumber != value)
                {
                    SaveIniString("LPTNumber", value);
                    _LPTNumber = value;
                }
            }
        }

        protected internal static int _PrinterPort;
        public static int PrinterPort
        {
            get { return _PrinterPort; }
            set
            {
                if (_PrinterPort != value)
                {
                    // This integer is saved as text through SaveIniString rather than SaveIniInt.
                    SaveIniString("PrinterPort", value.ToString());
                    _PrinterPort = value;
                }
            }
        }

        protected internal static string _PrinterIP;
        public static string PrinterIP
        {
            get { return _PrinterIP; }
            set
            {
                if (_PrinterIP != value)
                {
                    SaveIniString("PrinterIP", value);
                    _PrinterIP = value;
                }
            }
        }

        protected internal static bool _PayPrintEnable;
        public static bool PayPrintEnable
        {
            get { return _PayPrintEnable; }
            set
            {
                if (_PayPrintEnable != value)
                {
                    // Lowercase "true"/"false", written before the field changes.
                    SaveIniString("PayPrintEnable", value ? "true" : "false");
                    _PayPrintEnable = value;
                }
            }
        }

        protected internal static int _PayPrinterTime;
        public static int PayPrinterTime
        {
            get { return _PayPrinterTime; }
            set
            {
                if (_PayPrinterTime != value)
                {
                    // The time value is stored as given; no lower or upper limit is applied here.
                    SaveIniInt("PayPrinterTime", value);
                    _PayPrinterTime = value;
                }
            }
        }

        protected internal static bool _RefundPrinterEnable;
        public static bool RefundPrinterEnable
        {
            get { return _RefundPrinterEnable; }
            set
            {
                if (_RefundPrinterEnable != value)
                {
                    // Same boolean text form as PayPrintEnable, under its own key.
                    SaveIniString("RefundPrinterEnable", value ? "true" : "false");
                    _RefundPrinterEnable = value;
                }
            }
        }

        protected internal static int _RefundPrinterTime;
        public static int RefundPrinterTime
        {
            get { return _RefundPrinterTime; }
            set
            {
                if (_RefundPrinterTime != value)
                {
                    // Stored unchecked through SaveIniInt, like PayPrinterTime.
                    SaveIniInt("RefundPrinterTime", value);
                    _RefundPrinterTime = value;
                }
            }
        }

        protected internal static Encoding _PrinterEncodeing;
        public static Encoding PrinterEncodeing
        {
            get { return _PrinterEncodeing; }
            set
            {
                // Encoding does not overload != in System.Text, so this compares references. A
                // separate instance of the same encoding therefore counts as a change and re-saves
                // the same name.
                if (_PrinterEncodeing != value)
                {
                    // The ini keeps the encoding's BodyName, or an empty string when BodyName is
                    // null.
                    SaveIniString("PrinterEncodeing", value.BodyName ?? "");
                }
                // The field is assigned on every call, including when the save was skipped.
                _PrinterEncodeing = value;
            }
        }

        protected internal static bool _IsPayWayBill;
        /// <summary>
        ///是否开启标准化账单
        /// </summary>
        public static bool IsPayWayBill
        {
            get { return _IsPayWayBill; }
            set
            {
                if (_IsPayWayBill != value)
                {
                    SaveIniString("IsPayWayBill", value ? "true" : "false");
                    _IsPayWayBill = value;
                }
            }
        }

        protected internal static M_RecoginzeMoneyType _CurrentMoneyRec;
        public static M_RecoginzeMoneyType CurrentMoneyRec
        {
            get { return _CurrentMoneyRec; }
            set
            {
                if (_CurrentMoneyRec != value)
                {
                    // The key is resolved through ResolveStringKey(2462), and the enum is stored
                    // by its integer value.
                    SaveIniInt(ResolveStringKey(2462), (int)value);
                    _CurrentMoneyRec = value;
                }
            }
        }

        protected internal static int _OCRX;
        public static int OCRX
        {
            get { return _OCRX; }
            set
            {
                if (_OCRX != value)
                {
                    // OCRX, OCRY, OCRWidth and OCRHeight describe one capture region but are saved
                    // under four separate keys. Moving or resizing the region therefore writes
                    // once per changed coordinate, and the ini can briefly hold a mix of old and
                    // new values.
                    SaveIniInt("OCRX", value);
                    _OCRX = value;
                }
            }
        }

        protected internal static int _OCRY;
        public static int OCRY
        {
            get { return _OCRY; }
            set
            {
                if (_OCRY != value)
                {
                    SaveIniInt("OCRY", value);
                    _OCRY = value;
                }
            }
        }

        protected internal static int _OCRWidth;
        public static int OCRWidth
        {
            get { return _OCRWidth; }
            set
            {
                if (_OCRWidth != value)
                {
                    // Width is saved as given; zero or negative sizes are not rejected here.
                    SaveIniInt("OCRWidth", value);
                    _OCRWidth = value;
                }
            }
        }

        protected internal static int _OCRHeight;
        public static int OCRHeight
        {
            get { return _OCRHeight; }
            set
            {
                if (_OCRHeight != value)
                {
                    SaveIniInt("OCRHeight", value);
                    _OCRHeight = value;
                }
            }
        }

        protected internal static int _OCRMillSecond;
        public static int OCRMillSecond
        {
            get { return _OCRMillSecond; }
            set
            {
                if (_OCRMillSecond != value)
                {
                    // Saved under "OCRtimeSpanMilli", not the property name.
                    SaveIniInt("OCRtimeSpanMilli", value);
                    _OCRMillSecond = value;
                }
            }
        }

        protected internal static int _LedSerialPortTimeOut;
        public static int LedSerialPortTimeOut
        {
            get { return _LedSerialPortTimeOut; }
            set
            {
                if (_LedSerialPortTimeOut != value)
                {
                    // The timeout is saved as ToString text only when it changed.
                    SaveIniString("LedSerialPortTimeOut", value.ToString());
                }
                // The field is assigned unconditionally, after the optional save.
                _LedSerialPortTimeOut = value;
            }
        }

        protected internal static string _LedSerialPortMoney;
        public static string LedSerialPortMoney
        {
            get { return _LedSerialPortMoney; }
            set
            {
                if (_LedSerialPortMoney != value)
                {
                    SaveIniString("LedSerialPortMoney", value);
                    _LedSerialPortMoney = value;
                }
            }
        }

        protected internal static string _SerailMoitorSRegex;
        public static string SerailMoitorSRegex
        {
            get { return _SerailMoitorSRegex; }
            set
            {
                if (_SerailMoitorSRegex != value)
                {
                    // The pattern text is saved as is; nothing here checks that it compiles as a
                    // regular expression.
                    SaveIniString("SerailMoitorSRegex", value);
                    _SerailMoitorSRegex = value;
                }
            }
        }

        protected internal static string _OCRWindowClassInfo;
        public static string OCRWindowClassInfo
        {
            get { return _OCRWindowClassInfo; }
            set
            {
                if (_OCRWindowClassInfo != value)
                {
                    // The window class text is stored verbatim under "OCRWindowClassInfo".
                    SaveIniString("OCRWindowClassInfo", value);
                    _OCRWindowClassInfo = value;
                }
            }
        }
    }
}
