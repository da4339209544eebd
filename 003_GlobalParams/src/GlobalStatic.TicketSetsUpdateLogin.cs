/*
 * Exposes receipt templates and update, login, printer-routing, payment-state and startup settings
 * as static properties over static fields. The two ticket template properties load an M_TicketSet
 * from a file under GetDataSavePath the first time a read finds the cache null, and rewrite that
 * file on every assignment. Most other setters persist changed values through SaveIniString or
 * SaveIniInt. Several booleans are saved as one of two strings from ResolveStringKey(990) and
 * ResolveStringKey(1066) rather than "true"/"false". Window handles, the process id, the pay-ended
 * flag, the OCR colour, the update and logging switches and the ignore list are held only in
 * memory and are never written to the ini here.
 */
using M_Model;
using System;
using System.Drawing;
namespace GlobalParams
{
    public partial class GlobalStatic
    {
        public static M_TicketSet RefundMoenySet
        {
            get
            {
                // The path is rebuilt on every read, even when the cached template is already
                // loaded.
                var path = CombinePaths(GetDataSavePath(), "RefundTicketSet");
                // The template is loaded only while the cache is null. A failing read or cast is
                // swallowed and leaves it null, so the getter returns null and the next read tries
                // the file again.
                if (refundTicketSet == null)
                {
                    try
                    {
                        refundTicketSet = (M_TicketSet)ReadTicketSetFile(path);
                    }
                    catch
                    {

                    }
                }
                return refundTicketSet;
            }
            set
            {
                // The cache is set before the file write, so memory already holds the new template
                // if the write throws. Every assignment rewrites the file, including with the same
                // object or null.
                refundTicketSet = value;
                var path = CombinePaths(GetDataSavePath(), "RefundTicketSet");
                WriteTicketSetFile(path, refundTicketSet);
            }
        }
        public static M_TicketSet TicketJiaojiebanSet
        {
            get
            {
                // Separate file name from the refund template, so the two templates never share
                // storage.
                var path = CombinePaths(GetDataSavePath(), "TicketJiaojiebanSet");
                if (jiaojiebanTicketSet == null)
                {
                    try
                    {
                        // Same lazy-load rule as RefundMoenySet: errors are swallowed, and the
                        // cache stays null until a read succeeds.
                        jiaojiebanTicketSet = (M_TicketSet)ReadTicketSetFile(path);
                    }
                    catch
                    {

                    }

                }
                return jiaojiebanTicketSet;


            }
            set
            {
                // Cache first, then an unconditional write to the TicketJiaojiebanSet file.
                jiaojiebanTicketSet = value;
                var path = CombinePaths(GetDataSavePath(), "TicketJiaojiebanSet");
                WriteTicketSetFile(path, jiaojiebanTicketSet);
            }
        }
        public static string CodeReturnRegex
        {
            get
            {
                return _CodeReturnRegex;
            }
            set
            {
                // Here the field is replaced before the save, the reverse of most ini-backed
                // setters.
                if (_CodeReturnRegex != value)
                {
                    _CodeReturnRegex = value;

                    // The key is resolved through ResolveStringKey(4012).
                    SaveIniString(ResolveStringKey(4012), value);

                }

            }
        }
        public static string URLHost
        {
            get
            {
                return _URLHost;
            }
            set
            {
                if (_URLHost != value)
                {
                    // The host text is kept and saved unvalidated; an empty string is stored like
                    // any other value.
                    _URLHost = value;
                    SaveIniString("URLHost", value);

                }

            }
        }
        public static bool IsUpdateNext
        {
            get
            {
                return _IsUpdateNext;
            }
            set
            {
                // Setting true clears the ignored version through SetIgnoreVersion(""). This
                // happens on every true assignment, even when the flag is already true; false
                // leaves the ignored version alone.
                if (value)
                {
                    SetIgnoreVersion("");
                }
                if (value != _IsUpdateNext)
                {
                    _IsUpdateNext = value;
                    // Saved as one of two ResolveStringKey strings, chosen by the new value,
                    // rather than "true"/"false".
                    SaveIniString("IsUpdateNext", value ? ResolveStringKey(990) : ResolveStringKey(1066));
                }
            }
        }
        public static IntPtr FocusWindowHand
        {
            get
            {
                return focusWindowHandle;
            }
            set
            {
                // Only a handle whose value is above zero replaces the stored one. IntPtr.Zero or
                // a negative value is ignored, and the previous handle is kept.
                if (value.ToInt32() > 0)
                    focusWindowHandle = value;

            }
        }
        public static int CurrentProcessID
        {
            get
            {
                return currentProcessId;
            }
            set
            {
                // Held in memory only; no change check or save.
                currentProcessId = value;
            }
        }
        public static bool LedReginizeMoneyCommand
        {
            get
            {
                return _LedReginizeMoneyCommand;
            }
            set
            {
                // The ini is written only when the flag changes, using the same two resolved
                // strings as IsUpdateNext.
                if (value != _LedReginizeMoneyCommand)
                    SaveIniString("LedReginizeMoneyCommand", value ? ResolveStringKey(990) : ResolveStringKey(1066));

                // Assigned on every call, whether or not a save happened.
                _LedReginizeMoneyCommand = value;

            }
        }
        public static bool KeyBoardDebug
        {
            get
            {
                return _KeyBoardDebug;
            }
            set
            {
                // Same pattern as LedReginizeMoneyCommand: save on change, assign always.
                if (value != _KeyBoardDebug)
                    SaveIniString("KeyBoardDebug", value ? ResolveStringKey(990) : ResolveStringKey(1066));

                _KeyBoardDebug = value;

            }
        }
        public static string LastLoginRoleID
        {
            get
            {
                return _LastLoginRoleID;
            }
            set
            {
                if (value != _LastLoginRoleID)
                {
                    // Login ID, role name, shop number and shop name are saved as four separate
                    // keys. Each one is written only when its own value changes.
                    SaveIniString("LastLoginRoleID", value);

                    _LastLoginRoleID = value;

                }

            }
        }
        public static string LastLoginRoleName
        {
            get
            {
                return _LastLoginRoleName;
            }
            set
            {
                if (value != _LastLoginRoleName)
                {

                    SaveIniString("LastLoginRoleName", value);

                    _LastLoginRoleName = value;

                }

            }
        }

        public static string LastLoginShopNo
        {
            get
            {
                return _LastLoginShopNo;
            }
            set
            {
                if (value != _LastLoginShopNo)
                {

                    // Saved before the field update, so a failed save keeps the previous shop
                    // number in memory.
                    SaveIniString("LastLoginShopNo", value);
                    _LastLoginShopNo = value;

                }

            }
        }
        public static string LastLoginShopName
        {
            get
            {
                return _LastLoginShopName;
            }
            set
            {
                if (value != _LastLoginShopName)
                {
                    SaveIniString("LastLoginShopName", value);

                    _LastLoginShopName = value;

                }

            }
        }
        public static int TransPrinterEnable
        {
            get
            {
                return _TransPrinterEnable;
            }
            set
            {
                if (value != _TransPrinterEnable)
                {
                    // This is an int, not a bool, so any integer is stored through SaveIniInt.
                    SaveIniInt("TransPrinterEnable", value);
                    _TransPrinterEnable = value;
                }

            }
        }
        public static string TransPrinterIPOrCom
        {
            get
            {
                return _TransPrinterIPOrCom;
            }
            set
            {
                if (value != _TransPrinterIPOrCom)
                {
                    // The key is resolved through ResolveStringKey(4276).
                    SaveIniString(ResolveStringKey(4276), value);
                    _TransPrinterIPOrCom = value;

                }

            }
        }
        public static int TransBaurateOrPort
        {
            get
            {
                return _TransBaurateOrPort;
            }
            set
            {
                // The save happens only on change, but the field is assigned every time.
                if (_TransBaurateOrPort != value)
                    SaveIniInt("TransBaurateOrPort", value);

                _TransBaurateOrPort = value;

            }
        }
        public static int FormReginzeMoneyExt
        {
            get
            {
                return _FormReginzeMoneyExt;
            }
            set
            {
                // Same save-on-change, assign-always pattern as TransBaurateOrPort.
                if (_FormReginzeMoneyExt != value)
                    SaveIniInt("FormReginzeMoneyExt", value);

                _FormReginzeMoneyExt = value;

            }
        }
        public static DisturbImage ImageOCRDisturb
        {
            get
            {
                return _ImageOCRDisturb;
            }
            set
            {
                // Stored as the value's ToString text when it changes.
                if (_ImageOCRDisturb != value)
                    SaveIniString("ImageOCRDisturb", value.ToString());

                // The field is assigned even when the save was skipped.
                _ImageOCRDisturb = value;

            }
        }

        public static string Version
        {
            get
            {
                // Recomputed on every read by casting GetProductVersion's result to string; there
                // is no setter.
                return (string)GetProductVersion();
            }
        }
        
        public static bool IsPayEnable
        {
            get
            {
                return _isPayEnable;
            }
            set
            {

                if (value != _isPayEnable)
                {
                    // Saved as one of the two resolved strings, and only when the flag changes.
                    SaveIniString("isPayEnable", value ? ResolveStringKey(990) : ResolveStringKey(1066));

                    _isPayEnable = value;

                }

            }
        }

        public static bool IsPayEnd
        {
            get
            {
                return payEnded;
            }
            set
            {
                // Payment-ended state lives only in memory and is overwritten on every assignment.
                payEnded = value;
            }
        }

        public static IntPtr MainWindowHandle
        {
            get
            {
                return mainWindowHandle;
            }
            set
            {
                // Any value is accepted here, including IntPtr.Zero, unlike FocusWindowHand.
                mainWindowHandle = value;
            }
        }

        public static Color? ColorMoney_OCR
        {
            get
            {
                return _ColorMoney_OCR;
            }
            set
            {
                // The nullable colour is kept in memory only, so assigning null clears it without
                // touching the ini.
                _ColorMoney_OCR = value;
            }
        }
        public static bool IsChengyi6
        {
            get
            {
                return _IsChengyi6;
            }
            set
            {
                if (value != _IsChengyi6)
                {
                    // The key is resolved through ResolveStringKey(4424), with lowercase
                    // "true"/"false" text.
                    SaveIniString(ResolveStringKey(4424), value ? "true" : "false");
                    _IsChengyi6 = value;
                }
            }
        }
        public static bool NeverUpdate
        {
            get
            {
                return neverUpdateFlag;
            }
            set
            {
                // In memory only; nothing here saves this switch.
                neverUpdateFlag = value;
            }
        }
        public static bool LogHttpPostRaw
        {
            get
            {
                return logHttpPostRawFlag;
            }
            set
            {
                logHttpPostRawFlag = value;
            }
        }
        public static bool USBScanCodeAtPayment
        {
            get
            {
                return _USBScanCodeAtPayment;
            }
            set
            {
                if (_USBScanCodeAtPayment != value)
                {
                    // Lowercase boolean text, written before the field changes.
                    SaveIniString("USBScanCodeAtPayment", value ? "true" : "false");
                    _USBScanCodeAtPayment = value;
                }
            }
        }
        public static string IgnoreScanCodeRegex
        {
            get
            {
                return _IgnoreScanCodeRegex;
            }
            set
            {
                if (value != _IgnoreScanCodeRegex)
                {
                    // The key is resolved through ResolveStringKey(4550). The pattern text is
                    // saved as is, and LstIgnore is neither derived from it nor updated here.
                    SaveIniString(ResolveStringKey(4550), value);
                    _IgnoreScanCodeRegex = value;

                }
            }
        }
        public static string[] LstIgnore
        {
            get
            {
                return ignoreList;
            }
            set
            {
                // The array reference is stored as given, so later edits to the caller's array
                // show through this property.
                ignoreList = value;
            }
        }
        public static bool DelayedStartUP
        {
            get
            {
                return _DelayedStartUP;
            }
            set
            {
                if (value != _DelayedStartUP)
                {
                    // Lowercase boolean text, saved only on a change.
                    SaveIniString("DelayedStartUP", value ? "true" : "false");
                    _DelayedStartUP = value;
                }
            }
        }
        public static string DelayedStartName
        {
            get
            {
                return _DelayedStartName;
            }
            set
            {
                if (value != _DelayedStartName)
                {
                    // The name is saved as given and only when it differs from the current value.
                    SaveIniString("DelayedStartName", value);
                    _DelayedStartName = value;

                }
            }
        }
    }
}
