/*
 * Keeps the program's settings in one XmlDocument held in static fields and serves typed getters
 * and setters over it. GetAllSetUpIni loads the document once, under loadLock, from
 * configFilePath. If that file is unreadable it falls back to backupPath, and failing that to a
 * fresh document with only a root element. Each setter finds or creates an element, writes its
 * text, and calls Save under clearLock. Save writes both the main file and the backup when IsSave
 * is true. Pay-way entries live as child elements of a separate container node and carry two
 * attributes. The two screen positions are cached in fields and persisted as "X", separator, "Y"
 * strings.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml;
using LogFileHelper;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        /// <summary>
        /// Last accepted start position, compared in the setter so unchanged values cause no disk
        /// write; stays (0,0) until first set.
        /// </summary>
        private static Point startPoint;
        private static Point moneyReceivePoint;
        /// <summary>
        /// Second copy of the settings file, rewritten on every successful or failed main save and
        /// read only when the main file fails to load.
        /// </summary>
        private static string backupPath;
        private static string configFilePath;
        /// <summary>
        /// Shared cached document; once non-null, GetAllSetUpIni returns it and never rereads the
        /// file.
        /// </summary>
        private static XmlDocument setUpDocument;
        /// <summary>
        /// Guards only the first load; edits and saves use clearLock instead, and Save re-enters
        /// clearLock from setters, which Monitor locks allow.
        /// </summary>
        private static object loadLock;
        /// <summary>
        /// When false, Save writes nothing and returns false, so setter changes stay only in the
        /// cached document.
        /// </summary>
        public static bool IsSave;
        private static object clearLock;
        private static string urlSunFlower;
        private static string urlSerialPortMonitor;
        private static string urlVirtualPort;
        private static string configFileName;

        /// <summary>
        /// 存储票据模板的目录全路径
        /// </summary>
        public static string PrinterTemplatePath
        {
            get
            {
                // The folder is checked and created on every read, so callers can write into the
                // returned path immediately.
                string temp = Path.Combine(GetAppData(), LookupString(0));
                if (!Directory.Exists(temp))
                {
                    Directory.CreateDirectory(temp);
                }
                return temp;
            }
        }

        /// <summary>
        /// 存储数据文件的目录全路径
        /// </summary>
        public static string DataSavePath
        {
            get
            {
                string temp = Path.Combine(GetAppData(), LookupString(34));
                if (!Directory.Exists(temp))
                {
                    Directory.CreateDirectory(temp);
                }
                return temp;
            }
        }

        /// <summary>
        /// 程序启动的位置
        /// </summary>
        public static Point StartPoint
        {
            set
            {
                // Checked twice: first to skip GetScreenPoint when nothing changed, then again on
                // the adjusted point, so a value that GetScreenPoint maps back onto the stored
                // point is assigned but not written.
                if (value.X != startPoint.X || value.Y != startPoint.Y)
                {
                    value = GetScreenPoint(value);
                    if (value.X != startPoint.X || value.Y != startPoint.Y)
                    {
                        // Stored as one string, e.g. X=10, Y=20 gives "10" + LookupString(82) +
                        // "20".
                        SetSetUpIni(LookupString(58), value.X + LookupString(82) + value.Y);
                    }
                    startPoint = value;
                }
            }
            get
            {
                return startPoint;
            }
        }


        /// <summary>
        /// 收到运行程序的位置
        /// </summary>
        public static Point MoneyReceivePoint
        {
            set
            {
                if (value.X != moneyReceivePoint.X || value.Y != moneyReceivePoint.Y)
                {
                    value = GetScreenPoint(value);
                    if (value.X != moneyReceivePoint.X || value.Y != moneyReceivePoint.Y)
                    {
                        // Same rules as StartPoint, persisted under a different key.
                        SetSetUpIni(LookupString(88), value.X + LookupString(82) + value.Y);
                    }
                    moneyReceivePoint = value;
                }
            }
            get
            {
                return moneyReceivePoint;
            }
        }


        /// <summary>
        ///  开机加载系统设置.
        /// </summary>
        public static XmlDocument GetAllSetUpIni
        {
            get
            {
                // Fast path without locking; the second check inside the lock covers a thread that
                // finished loading while this one waited.
                if (setUpDocument != null)
                {
                    return setUpDocument;
                }

                //线程锁.
                lock (loadLock)
                {
                    if (setUpDocument != null)
                    {
                        return setUpDocument;
                    }

                    // Fallback order: main file, then backup copied over the main file, then a new
                    // empty document; a missing main file skips the backup entirely.
                    if (File.Exists(configFilePath))
                    {
                        try
                        {
                            XmlDocument _doc = new XmlDocument();
                            _doc.Load(configFilePath);
                            setUpDocument = _doc;
                        }
                        catch (Exception ex)
                        {
                            LogFileEx.Error(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(136), ex);

                            //需要判定是否存在配置文件
                            if (File.Exists(backupPath))
                            {
                                try
                                {
                                    // Overwriting with the backup replaces the unreadable main
                                    // file on disk before reloading it.
                                    File.Copy(backupPath, configFilePath, true);
                                    XmlDocument _doc = new XmlDocument();
                                    _doc.Load(configFilePath);
                                    setUpDocument = _doc;
                                }
                                catch
                                {
                                    // Logs the original load exception, not the one raised while
                                    // restoring the backup.
                                    LogFileEx.Error(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(160), ex);
                                    InitSetUpDocument();
                                }
                            }
                            else
                            {
                                InitSetUpDocument();
                            }
                        }
                    }
                    else
                    {
                        InitSetUpDocument();
                    }
                }
                return setUpDocument;
            }
        }

        /// <summary>
        /// Replaces the cache with a document holding only the root element and saves it, which
        /// overwrites both files when IsSave is true.
        /// </summary>
        private static void InitSetUpDocument()
        {
            XmlDocument _doc = new XmlDocument();
            XmlNode rootNode = _doc.CreateElement(LookupString(186));
            _doc.AppendChild(rootNode);
            setUpDocument = _doc;
            Save(setUpDocument);

            LogInfo(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(198));
        }

        public static void SetSetUpIni(string nodeName, int nodeValue)
        {
            SetSetUpIni(nodeName, nodeValue.ToString());
        }

        public static void SetSetUpIni(string nodeName, string nodeValue)
        {
            // The document is fetched first; the lock then spans lookup, edit and save so
            // concurrent setters cannot interleave their changes.
            XmlDocument _doc = ConfigInfo.GetAllSetUpIni;

            lock (clearLock)
            {
                // nodeName is also used as a new element name, so it must be a valid XML name or
                // CreateElement throws.
                XmlNode settingNode = _doc.SelectSingleNode(LookupString(240) + nodeName);
                if (settingNode == null)
                {
                    XmlNode rootNode = _doc.SelectSingleNode(LookupString(256));
                    settingNode = _doc.CreateElement(nodeName);
                    rootNode.AppendChild(settingNode);
                }
                settingNode.InnerText = nodeValue;

                // saved is also false when IsSave is off, and the log line records that outcome
                // along with the name and value.
                bool saved = Save(_doc);
                LogInfo(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(270) + nodeValue + LookupString(298) + nodeName + LookupString(312) + (saved ? LookupString(352) : LookupString(344)) + LookupString(360));
            }
        }

        /**
         * 取值.
         * **/
        public static string GetSetUpIni(string nodeName)
        {
            // Returns "" both for a missing setting and a blank name; GetSetUpIniOrNull returns
            // null instead, so callers can tell "absent" from "empty text".
            XmlNode node = GetSetUpNode(nodeName);
            if (node != null)
            {
                return node.InnerText;
            }
            return "";
        }

        public static string GetSetUpIniOrNull(string nodeName)
        {
            XmlNode node = GetSetUpNode(nodeName);
            if (node != null)
            {
                return node.InnerText;
            }
            return null;
        }

        public static XmlNode GetSetUpNode(string nodeName)
        {
            // A blank name returns null before the document is touched, so it never triggers
            // loading.
            if (string.IsNullOrWhiteSpace(nodeName))
            {
                return null;
            }
            XmlDocument _doc = ConfigInfo.GetAllSetUpIni;
            return _doc.SelectSingleNode(LookupString(240) + nodeName);
        }

        /// <summary>
        /// Finds or creates the container node, then the child named nodeName under it, and
        /// overwrites both attributes and the text on every call; fileName falls back to its
        /// default when omitted.
        /// </summary>
        public static void SetSetUpPayWay(string nodeName, string nodeValue, string payName, string fileName = "葫芦到账")
        {
            XmlDocument _doc = ConfigInfo.GetAllSetUpIni;

            lock (clearLock)
            {
                XmlNode rootNode = _doc.SelectSingleNode(LookupString(256));
                //默认节点.
                XmlNode payWayNode = _doc.SelectSingleNode(LookupString(382));
                if (payWayNode == null)
                {
                    //否则新建节点
                    payWayNode = _doc.CreateElement(LookupString(410));
                    rootNode.AppendChild(payWayNode);
                }

                // Looked up relative to the container, so the same name elsewhere in the document
                // is not matched.
                XmlElement payNode = (XmlElement)payWayNode.SelectSingleNode(nodeName);
                if (payNode == null)
                {
                    payNode = _doc.CreateElement(nodeName);
                    payWayNode.AppendChild(payNode);
                }
                payNode.SetAttribute(LookupString(426), fileName);
                payNode.SetAttribute(LookupString(446), payName);
                payNode.InnerText = nodeValue;

                bool saved = Save(_doc);
                LogInfo(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(458) + payName + LookupString(298) + nodeName + LookupString(312) + (saved ? LookupString(352) : LookupString(344)) + LookupString(360));
            }
        }


        public static XmlNode GetSetUpPayWay(string nodeName)
        {
            XmlDocument _doc = ConfigInfo.GetAllSetUpIni;
            // Returns the element itself so callers can read both its text and the attributes
            // written by SetSetUpPayWay.
            XmlNode node = _doc.SelectSingleNode(LookupString(544) + nodeName);
            if (node != null)
            {
                return node;
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the main file was written; a failed backup write is logged but
        /// does not change the result, and the backup is still attempted after a failed main write.
        /// </summary>
        public static Boolean Save(XmlDocument _doc)
        {
            bool result = false;
            if (!IsSave)
            {
                return result;
            }
            lock (clearLock)
            {
                try
                {
                    _doc.Save(configFilePath);
                    result = true;
                }
                catch (Exception ex)
                {
                    LogFatal(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(494), ex);
                }

                try
                {
                    // FileMode.Create truncates any existing backup before the document is written
                    // into it.
                    using (FileStream fs = new FileStream(backupPath, FileMode.Create, FileAccess.Write, FileShare.Write))
                    {
                        _doc.Save(fs);
                    }
                }
                catch (Exception ex)
                {
                    LogFatal(LookupString(126) + Process.GetCurrentProcess().Id + LookupString(518), ex);
                }
            }
            return result;
        }
    }
}
