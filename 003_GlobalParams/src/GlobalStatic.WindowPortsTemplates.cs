/*
 * Holds application-wide settings as static properties of the partial GlobalStatic class, each
 * backed by a private static field. The window, virtual-port, keyboard and registration values
 * persist through SaveIniString or SaveIniInt under a key, and only when the new value differs
 * from the cached one. The four print templates are read lazily from files under
 * GetPrinterTemplatePath. When such a file is missing or blank, a built-in default is written to
 * it, and the file is rewritten whenever its template changes. The payment ticket set round-trips
 * through an XML file under GetDataSavePath, with ParseTicketSet reading it and SaveTicketSet
 * writing it.
 */
using M_Model;
using System;
using System.IO;
using System.Xml;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>
        /// The ini-backed properties below share one setter pattern: compare with the cached field,
        /// save only on a change, then update the cache. Assigning an equal value therefore writes
        /// nothing, and because the save runs first, an exception from it leaves the old value
        /// cached.
        /// </summary>
        public static string FormclassName
        {
            get { return _FormclassName; }
            set
            {
                if (_FormclassName != value)
                {
                    SaveIniString(ResolveStringKey(2632), value);
                    _FormclassName = value;
                }
            }
        }

        public static string FormLoaction
        {
            get { return _FormLoaction; }
            set
            {
                if (_FormLoaction != value)
                {
                    SaveIniString(ResolveStringKey(2662), value);
                    _FormLoaction = value;
                }
            }
        }

        public static string FormText
        {
            get { return _FormText; }
            set
            {
                if (_FormText != value)
                {
                    // Unlike FormclassName, the key is a literal name rather than a
                    // ResolveStringKey result. FormTimeRead, VirtualPortNameIn,
                    // VirtualPortBaurateIn and VirtualPortNameOut do the same.
                    SaveIniString("FormText", value);
                    _FormText = value;
                }
            }
        }

        public static string FormCindex
        {
            get { return _FormCindex; }
            set
            {
                if (_FormCindex != value)
                {
                    SaveIniString(ResolveStringKey(2710), value);
                    _FormCindex = value;
                }
            }
        }

        /// <summary>
        /// Integer settings go through SaveIniInt, so the number itself is stored rather than its
        /// text form.
        /// </summary>
        public static int FormErrorRange
        {
            get { return _FormErrorRange; }
            set
            {
                if (_FormErrorRange != value)
                {
                    SaveIniInt(ResolveStringKey(2734), value);
                    _FormErrorRange = value;
                }
            }
        }

        public static string FormWindowDisplay
        {
            get { return _FormWindowDisplay; }
            set
            {
                if (_FormWindowDisplay != value)
                {
                    SaveIniString(ResolveStringKey(2774), value);
                    _FormWindowDisplay = value;
                }
            }
        }

        public static int FormTimeRead
        {
            get { return _FormTimeRead; }
            set
            {
                if (_FormTimeRead != value)
                {
                    SaveIniInt("FormTimeRead", value);
                    _FormTimeRead = value;
                }
            }
        }

        public static string VirtualPortNameIn
        {
            get { return _VirtualPortNameIn; }
            set
            {
                if (_VirtualPortNameIn != value)
                {
                    SaveIniString("VirtualPortNameIn", value);
                    _VirtualPortNameIn = value;
                }
            }
        }

        public static int VirtualPortBaurateIn
        {
            get { return _VirtualPortBaurateIn; }
            set
            {
                if (_VirtualPortBaurateIn != value)
                {
                    SaveIniInt("VirtualPortBaurateIn", value);
                    _VirtualPortBaurateIn = value;
                }
            }
        }

        public static string VirtualPortNameOut
        {
            get { return _VirtualPortNameOut; }
            set
            {
                if (_VirtualPortNameOut != value)
                {
                    SaveIniString("VirtualPortNameOut", value);
                    _VirtualPortNameOut = value;
                }
            }
        }

        /// <summary>
        /// This is the only one of the four virtual-port settings whose key comes from
        /// ResolveStringKey.
        /// </summary>
        public static int VirtualPortBaurateOut
        {
            get
            {
                return _VirtualPortBaurateOut;
            }
            set
            {
                if (_VirtualPortBaurateOut != value)
                {
                    SaveIniInt(ResolveStringKey(3004), value);
                    _VirtualPortBaurateOut = value;
                }
            }
        }

        public static bool ReceiveMoenyVisable
        {
            get
            {
                return _ReceiveMoenyVisable;
            }
            set
            {
                if (_ReceiveMoenyVisable != value)
                {
                    // The flag is stored as text, ResolveStringKey(990) for true and
                    // ResolveStringKey(1066) for false. ParseTicketSet and SaveTicketSet use the
                    // same pair for an item's checked attribute.
                    SaveIniString(ResolveStringKey(3410), value ? ResolveStringKey(990) : ResolveStringKey(1066));
                    _ReceiveMoenyVisable = value;
                }
            }
        }

        public static string RegisterCode
        {
            get
            {
                return _RegisterCode;
            }
            set
            {
                if (_RegisterCode != value)
                {
                    SaveIniString(ResolveStringKey(3452), value);
                    _RegisterCode = value;
                }
            }
        }

        public static int Paid_sendkey_timeout
        {
            get
            {
                return _Paid_sendkey_timeout;
            }
            set
            {
                if (_Paid_sendkey_timeout != value)
                {
                    SaveIniInt(ResolveStringKey(3480), value);
                    _Paid_sendkey_timeout = value;
                }
            }
        }


        public static string KeyBoardScanJiaqiangRegex
        {
            get
            {
                return _KeyBoardScanJiaqiangRegex;
            }
            set
            {
                if (_KeyBoardScanJiaqiangRegex != value)
                {
                    SaveIniString(ResolveStringKey(3524), value);
                    _KeyBoardScanJiaqiangRegex = value;
                }
            }
        }

        public static M_KeyBoardType KeyBoardType
        {
            get
            {
                return _KeyBoardType;
            }
            set
            {
                if (_KeyBoardType != value)
                {
                    // The enum is persisted as its underlying Int32 through this cast, so
                    // renumbering M_KeyBoardType members would change what stored numbers mean.
                    SaveIniInt(ResolveStringKey(3578), (Int32)value);
                    _KeyBoardType = value;
                }
            }
        }



        /// <summary>
        /// This is a lazy, file-backed template. The getter fills the cache only while it is null
        /// or whitespace, and the setter writes through to the file on a change.
        /// </summary>
        public static string RefundMoneyTemplate
        {
            get
            {
                if (string.IsNullOrWhiteSpace(refundMoneyTemplate))
                {
                    // The file name from ResolveStringKey(7066) is combined with the printer
                    // template folder. The setter builds the same path, so reads and writes hit
                    // one file.
                    String xmlPath = Path.Combine((string)GetPrinterTemplatePath(), (string)ResolveStringKey(7066));
                    if (File.Exists(xmlPath))
                    {
                        refundMoneyTemplate = System.IO.File.ReadAllText(xmlPath);
                    }
                    // This is reached both when the file is absent and when it exists but holds
                    // only whitespace. In either case the default text replaces the cache and is
                    // written out, creating or overwriting the file.
                    if (string.IsNullOrWhiteSpace(refundMoneyTemplate))
                    {
                        refundMoneyTemplate = (string)ResolveStringKey(7100);
                        System.IO.File.WriteAllText(xmlPath, refundMoneyTemplate);
                    }
                }
                return refundMoneyTemplate;
            }
            set
            {


                // Example: assigning three spaces saves them to the file. The next get sees a
                // whitespace cache, reads the spaces back, finds them blank again, and replaces
                // both cache and file with the default.
                if (refundMoneyTemplate != value)
                {
                    String xmlPath = Path.Combine((string)GetPrinterTemplatePath(), (string)ResolveStringKey(7066));
                    refundMoneyTemplate = value;
                    System.IO.File.WriteAllText(xmlPath, value);
                }
            }
        }







        /// <summary>
        /// Same lazy load, default seeding and write-through as RefundMoneyTemplate, with file key
        /// 7996 and default key 8028.
        /// </summary>
        public static string PaySuccessTemplate
        {
            get
            {
                if (string.IsNullOrWhiteSpace(paySuccessTemplate))
                {
                    String xmlPath = Path.Combine((string)GetPrinterTemplatePath(), (string)ResolveStringKey(7996));
                    if (File.Exists(xmlPath))
                    {
                        paySuccessTemplate = System.IO.File.ReadAllText(xmlPath);
                    }
                    if (string.IsNullOrWhiteSpace(paySuccessTemplate))
                    {
                        paySuccessTemplate = (string)ResolveStringKey(8028);
                        System.IO.File.WriteAllText(xmlPath, paySuccessTemplate);
                    }
                }
                return paySuccessTemplate;
            }
            set
            {
                if (paySuccessTemplate != value)
                {
                    String xmlPath = Path.Combine((string)GetPrinterTemplatePath(), (string)ResolveStringKey(7996));
                    paySuccessTemplate = value;
                    System.IO.File.WriteAllText(xmlPath, value);
                }
            }
        }




        /// <summary>
        /// Same pattern, with file key 8958 and default key 8990.
        /// </summary>
        public static string ShiftTemplate
        {
            get
            {
                if (string.IsNullOrWhiteSpace(shiftTemplate))
                {
                    String xmlPath = Path.Combine((string)GetPrinterTemplatePath(), (string)ResolveStringKey(8958));
                    if (File.Exists(xmlPath))
                    {
                        shiftTemplate = System.IO.File.ReadAllText(xmlPath);
                    }
                    if (string.IsNullOrWhiteSpace(shiftTemplate))
                    {
                        shiftTemplate = (string)ResolveStringKey(8990);
                        System.IO.File.WriteAllText(xmlPath, shiftTemplate);
                    }
                }
                return shiftTemplate;
            }
            set
            {
                if (shiftTemplate != value)
                {
                    String xmlPath = Path.Combine((string)GetPrinterTemplatePath(), (string)ResolveStringKey(8958));
                    shiftTemplate = value;
                    System.IO.File.WriteAllText(xmlPath, value);
                }

            }
        }




        /// <summary>
        /// Same pattern, with file key 10802 and default key 10846.
        /// </summary>
        public static string SumStasticsTemplate
        {

            get
            {
                if (string.IsNullOrWhiteSpace(sumStasticsTemplate))
                {
                    String xmlPath = Path.Combine((string)GetPrinterTemplatePath(), (string)ResolveStringKey(10802));
                    if (File.Exists(xmlPath))
                    {
                        sumStasticsTemplate = System.IO.File.ReadAllText(xmlPath);
                    }
                    if (string.IsNullOrWhiteSpace(sumStasticsTemplate))
                    {
                        sumStasticsTemplate = (string)ResolveStringKey(10846);
                        System.IO.File.WriteAllText(xmlPath, sumStasticsTemplate);
                    }
                }
                return sumStasticsTemplate;
            }
            set
            {
                if (sumStasticsTemplate != value)
                {
                    String xmlPath = Path.Combine((string)GetPrinterTemplatePath(), (string)ResolveStringKey(10802));
                    sumStasticsTemplate = value;
                    System.IO.File.WriteAllText(xmlPath, value);
                }
            }

        }





        /// <summary>
        /// Builds an M_TicketSet from the XML file at path d. It returns null when d is not an
        /// existing file path or when any step throws, so a caller gets either a fully read set or
        /// null, never a partial one.
        /// </summary>
        static M_TicketSet ParseTicketSet(Object d)
        {
            M_TicketSet payTicketSet = null;
            try
            {
                // d is cast with as, so a non-string argument becomes null, File.Exists returns
                // false for it, and the method returns null.
                if (File.Exists(d as String))
                {
                    if (payTicketSet == null)
                    {
                        payTicketSet = new M_TicketSet();
                        XmlDocument doc = new XmlDocument();
                        // Clearing XmlResolver stops Load from fetching external DTDs or entities
                        // that the file refers to.
                        doc.XmlResolver = null;
                        doc.Load(d as String);
                        // Each of the three sections is optional: a missing node leaves that part
                        // as the new M_TicketSet constructed it.
                        XmlNode titleNode = doc.SelectSingleNode((string)ResolveStringKey(12300));
                        if (titleNode != null)
                            SetTicketOverContent(payTicketSet, titleNode.InnerText);
                        XmlNode endNode = doc.SelectSingleNode((string)ResolveStringKey(12338));
                        if (endNode != null)
                            SetPrinterShopName(payTicketSet, endNode.InnerText);
                        XmlNode payTicketSetNode = doc.SelectSingleNode((string)ResolveStringKey(12384));
                        // Every child of the list node is cast to XmlElement. A comment or text
                        // child makes that cast throw, and the catch then turns the whole result
                        // into null.
                        if (payTicketSetNode != null)
                            foreach (XmlElement item in payTicketSetNode.ChildNodes)
                            {
                                M_PayTicketSetItem payItem = new M_PayTicketSetItem();
                                SetPayItemName(payItem, item.GetAttribute((string)ResolveStringKey(12410)));
                                // An item is checked only when its attribute equals the
                                // ResolveStringKey(990) text; any other value reads as unchecked.
                                SetPayItemChecked(payItem, item.GetAttribute((string)ResolveStringKey(12422)) == (string)ResolveStringKey(990));
                                payTicketSet.PayTicketSetArray.Add(payItem);
                            }
                    }
                }
                else
                {
                    payTicketSet = null;
                }
            }
            catch
            {
                payTicketSet = null;
            }
            return payTicketSet;
        }



        /// <summary>
        /// Writes the set o to the XML file at path d, replacing any existing file, and returns
        /// true. Any exception yields false. The attribute keys 12410 and 12422 are the ones
        /// ParseTicketSet reads, so renaming them affects both methods.
        /// </summary>
        static bool SaveTicketSet(Object d, Object o)
        {
            XmlElement item;
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement rootNode = doc.CreateElement((string)ResolveStringKey(186));
                XmlElement titleNode = doc.CreateElement((string)ResolveStringKey(12436));
                titleNode.InnerText = (string)GetPrinterShopName(o);
                rootNode.AppendChild(titleNode);
                XmlElement endNode = doc.CreateElement((string)ResolveStringKey(12470));
                endNode.InnerText = (string)GetTicketOverContent(o);
                rootNode.AppendChild(endNode);
                XmlElement payTicketSet = doc.CreateElement((string)ResolveStringKey(12496));
                // If o is not an M_TicketSet, the as cast yields null and this access throws,
                // which the catch reports as false. Items are written in list order, and
                // ParseTicketSet adds them back in document order.
                foreach (M_PayTicketSetItem pay in (o as M_TicketSet).PayTicketSetArray)
                {
                    item = doc.CreateElement((string)ResolveStringKey(12510));
                    item.SetAttribute((string)ResolveStringKey(12410), (string)GetPayItemName(pay));
                    item.SetAttribute((string)ResolveStringKey(12422), GetPayItemChecked(pay) ? (string)ResolveStringKey(990) : (string)ResolveStringKey(1066));
                    payTicketSet.AppendChild(item);
                }
                rootNode.AppendChild(payTicketSet);
                doc.AppendChild(rootNode);
                // Save runs only after the whole document is built, so an earlier failure leaves
                // any existing file untouched.
                doc.Save(d as String);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Loaded lazily from the data-save folder. When ParseTicketSet returns null because the
        /// file is absent or unreadable, the field stays null and the next get reads the file
        /// again.
        /// </summary>
        public static M_TicketSet PayTicketSet
        {
            get
            {
                if (payTicketSet == null)
                {
                    String xmlPath = Path.Combine((string)GetDataSavePath(), (string)ResolveStringKey(12522));
                    payTicketSet = ParseTicketSet(xmlPath);
                }
                return payTicketSet;
            }
            // There is no change check, so each assignment saves, even of the same object.
            // Assigning null caches null, and SaveTicketSet then throws inside its try before
            // Save. The existing file therefore stays, and the next get re-reads it.
            set
            {
                payTicketSet = value;
                String xmlPath = Path.Combine((string)GetDataSavePath(), (string)ResolveStringKey(12522));
                SaveTicketSet(xmlPath, payTicketSet);
            }
        }



    }

}
