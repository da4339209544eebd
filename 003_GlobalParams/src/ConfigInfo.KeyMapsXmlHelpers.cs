/*
 * Stores and restores user key remappings in the shared settings XML document, and gives the rest
 * of ConfigInfo a set of thin wrappers over file, directory, XML, process and logging calls.
 * SetM_HotKey_Maps rewrites the key-map section while holding clearLock, saves the whole document
 * and logs whether saving succeeded. GetM_HotKey_Maps reads that section back into M_HotKey_Map
 * objects. Most wrappers take object arguments, cast them to the expected type and forward to one
 * framework or ConfigInfo member, so a wrongly typed argument fails with InvalidCastException at
 * the cast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using M_Model;
using System.Windows.Forms;
using System.Drawing;

namespace GlobalParams
{
    /// <summary>
    /// 软件默认参数设置和加载等操作
    /// </summary>
    public partial class ConfigInfo
    {
        /// <summary>
        /// 初始化静态字段
        /// </summary>
        static ConfigInfo()
        {
            // Runs once, before the first use of any ConfigInfo static member. startPoint and
            // moneyReceivePoint both begin at the origin, because default(Point) is also (0,0).
            startPoint = new Point(0, 0);
            moneyReceivePoint = default(Point);
            backupPath = "";
            configFilePath = "";
            setUpDocument = null;
            // Both lock objects are created here, before any static method can run, so every lock
            // on them has a non-null target.
            loadLock = new object();
            IsSave = true;
            clearLock = new object();
            // The three URLs and the configuration file name come from numbered string-table
            // entries, so changing them means changing those entries rather than this code.
            urlSunFlower = StringTable.LookupStrings.GetString(6156);
            urlSerialPortMonitor = StringTable.LookupStrings.GetString(6298);
            urlVirtualPort = StringTable.LookupStrings.GetString(6442);
            configFileName = StringTable.LookupStrings.GetString(6582);
        }

        /// <summary>
        /// 设置按键键盘
        /// </summary>
        /// <param name="list">按键映射列表</param>
        public static void SetM_HotKey_Maps(List<M_HotKey_Map> list)
        {
            // The key-map section is edited in place on this document instance, and Save then
            // writes the whole document out.
            System.Xml.XmlDocument doc = GetAllSetUpIni;
            // clearLock stops one writer's clear-and-rebuild of the section from interleaving with
            // another caller that locks the same object.
            lock (clearLock)
            {
                // SetupNode is used only as the parent when the key-map node has to be created.
                System.Xml.XmlNode SetupNode = doc.SelectSingleNode(StringTable.LookupStrings.GetString(256));
                System.Xml.XmlNode KeyBoardMapNode = doc.SelectSingleNode(StringTable.LookupStrings.GetString(5962));

                // When there is no key-map node yet, an empty one is created and appended.
                // Otherwise its children are removed, so the new list replaces the stored mappings
                // instead of extending them.
                if (KeyBoardMapNode == null)
                {
                    KeyBoardMapNode = doc.CreateElement(StringTable.LookupStrings.GetString(6004));
                    SetupNode.AppendChild(KeyBoardMapNode);
                }
                else while (KeyBoardMapNode.ChildNodes != null && KeyBoardMapNode.ChildNodes.Count > 0)
                    {
                        // ChildNodes is a live list that shrinks on each RemoveChild, so taking
                        // index 0 each time empties it. Walking forward by index or with an
                        // enumerator would skip nodes.
                        System.Xml.XmlNode node = KeyBoardMapNode.ChildNodes[0];
                        KeyBoardMapNode.RemoveChild(node);
                    }

                // A null list leaves the section empty, which clears all stored mappings.
                if (list != null)
                {
                    foreach (M_HotKey_Map item in list)
                    {
                        System.Xml.XmlElement KeyBoardNode = doc.CreateElement(StringTable.LookupStrings.GetString(5676));

                        // Each key is written as the integer modifier, the separator from string
                        // entry 82, then the integer Keys value. For example, Keys.Control
                        // (131072) with Keys.A (65) gives 131072, separator, 65. GetHotKeyFromChar
                        // reads this text back, so both sides must keep the same layout.
                        KeyBoardNode.SetAttribute(StringTable.LookupStrings.GetString(6034), (int)item.yuan.RealKeyModifier + StringTable.LookupStrings.GetString(82) + (int)item.yuan.Key);
                        KeyBoardNode.SetAttribute(StringTable.LookupStrings.GetString(6046), (int)item.to1.RealKeyModifier + StringTable.LookupStrings.GetString(82) + (int)item.to1.Key);
                        KeyBoardNode.SetAttribute(StringTable.LookupStrings.GetString(6056), (int)item.to2.RealKeyModifier + StringTable.LookupStrings.GetString(82) + (int)item.to2.Key);

                        KeyBoardMapNode.AppendChild(KeyBoardNode);
                    }
                }

                // The save result only chooses which string entry goes into the log line. The
                // method returns nothing, so callers cannot see whether writing succeeded.
                bool save = Save(doc);
                // The message includes the current process id, so entries written by several
                // running instances can be told apart.
                string str = StringTable.LookupStrings.GetString(126) + System.Diagnostics.Process.GetCurrentProcess().Id + StringTable.LookupStrings.GetString(6066) + ((save == true) ? StringTable.LookupStrings.GetString(352) : StringTable.LookupStrings.GetString(344)) + StringTable.LookupStrings.GetString(360);
                LogFileHelper.LoggerManagerHelp.AddInfo(str);
            }
        }

        /// <summary>
        /// 获取用户设置的按键映射
        /// </summary>
        /// <returns>返回按键映射</returns>
        public static List<M_HotKey_Map> GetM_HotKey_Maps()
        {
            // An empty list is returned when the section is absent.
            List<M_HotKey_Map> list = new List<M_HotKey_Map>();
            // The section is looked up with entry 6004, the same name SetM_HotKey_Maps uses when
            // it creates the section.
            System.Xml.XmlNode KeyBoardMapNode = GetSetUpNode(StringTable.LookupStrings.GetString(6004));
            if (KeyBoardMapNode != null)
            {
                // Each child counts as one mapping, in document order. If a child lacks any of the
                // three attributes, the indexer returns null and InnerText throws
                // NullReferenceException, which ends the whole read.
                foreach (System.Xml.XmlNode node in KeyBoardMapNode.ChildNodes)
                {
                    M_HotKey_Map map = new M_HotKey_Map();
                    // The attribute names match those written by SetM_HotKey_Maps.
                    // GetHotKeyFromChar turns the modifier-separator-key text back into an
                    // M_HotKey.
                    map.yuan = GetHotKeyFromChar(node.Attributes[StringTable.LookupStrings.GetString(6034)].InnerText);
                    map.to1 = GetHotKeyFromChar(node.Attributes[StringTable.LookupStrings.GetString(6046)].InnerText);
                    map.to2 = GetHotKeyFromChar(node.Attributes[StringTable.LookupStrings.GetString(6056)].InnerText);
                    list.Add(map);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取数据存储目录
        /// </summary>
        internal static string GetAppData()
        {
            return GlobalStatic.AppDataWelbeno;
        }

        /// <summary>
        /// 按编号获取字符串
        /// </summary>
        internal static string LookupString(int index)
        {
            return StringTable.LookupStrings.GetString(index);
        }

        /// <summary>
        /// Path.Combine returns path2 alone when it is rooted and throws on null. For example, dir
        /// and a.xml combine to dir\a.xml on Windows.
        /// </summary>
        internal static object CombinePath(object path1, object path2)
        {
            return Path.Combine((string)path1, (string)path2);
        }

        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        /// <summary>
        /// Returns the DirectoryInfo as an object. A directory that already exists is not an error.
        /// </summary>
        internal static object CreateDirectory(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        internal static Point GetScreenPoint(Point _point)
        {
            return ScreenHelper.GetScreenPoint(_point);
        }

        internal static object ConcatThree(object first, object second, object third)
        {
            // string.Concat treats null arguments as empty, so no argument needs a null check.
            return string.Concat(first, second, third);
        }

        internal static void SetSetUpIniValue(object name, object value)
        {
            // Convert.ToString turns the value into text before it is stored, and a null value
            // becomes an empty string.
            SetSetUpIni((string)name, Convert.ToString(value));
        }

        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        internal static void LoadXmlDocument(object document, object path)
        {
            ((System.Xml.XmlDocument)document).Load((string)path);
        }

        /// <summary>
        /// Each call returns a new Process object, whose Id is then read by GetProcessId.
        /// </summary>
        internal static object GetCurrentProcess()
        {
            return System.Diagnostics.Process.GetCurrentProcess();
        }

        internal static int GetProcessId(object process)
        {
            return ((System.Diagnostics.Process)process).Id;
        }

        internal static void LogError(object message, object exception)
        {
            LogFileHelper.LoggerManagerHelp.AddError((string)message, (Exception)exception);
        }

        internal static void CopyFile(object source, object destination, bool overwrite)
        {
            File.Copy((string)source, (string)destination, overwrite);
        }

        internal static void RunInitSetUpDocument()
        {
            InitSetUpDocument();
        }

        /// <summary>
        /// Monitor.Exit must run on the thread that entered lockObject, or it throws
        /// SynchronizationLockException. It pairs with a Monitor.Enter or lock on the same object
        /// elsewhere.
        /// </summary>
        internal static void MonitorExit(object lockObject)
        {
            System.Threading.Monitor.Exit(lockObject);
        }

        internal static object CreateXmlElement(object document, object name)
        {
            return ((System.Xml.XmlDocument)document).CreateElement((string)name);
        }

        internal static object AppendXmlChild(object parent, object child)
        {
            return ((System.Xml.XmlNode)parent).AppendChild((System.Xml.XmlNode)child);
        }

        /// <summary>
        /// This goes through ConfigInfo.Save and returns its result. SaveXmlToFile and
        /// SaveXmlToStream, by contrast, write straight to a given path or stream.
        /// </summary>
        internal static bool SaveXmlDocument(object document)
        {
            return Save((System.Xml.XmlDocument)document);
        }

        internal static void LogInfo(object message)
        {
            LogFileHelper.LoggerManagerHelp.AddInfo((string)message);
        }

        /// <summary>
        /// For a null value string.Concat returns an empty string; otherwise it returns the value's
        /// ToString.
        /// </summary>
        internal static object ConcatObject(object value)
        {
            return string.Concat(value);
        }

        internal static object GetSetUpIniDocument()
        {
            return GetAllSetUpIni;
        }

        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Returns only the first matching node, or null when nothing matches.
        /// </summary>
        internal static object SelectXmlNode(object node, object xpath)
        {
            return ((System.Xml.XmlNode)node).SelectSingleNode((string)xpath);
        }

        internal static void SetInnerText(object node, object text)
        {
            ((System.Xml.XmlNode)node).InnerText = (string)text;
        }

        /// <summary>
        /// values must be an object array. A string array also passes the cast through array
        /// covariance.
        /// </summary>
        internal static object ConcatStringArray(object values)
        {
            return string.Concat((object[])values);
        }

        internal static object GetSetUpNodeByName(object name)
        {
            return GetSetUpNode((string)name);
        }

        internal static object GetInnerText(object node)
        {
            return ((System.Xml.XmlNode)node).InnerText;
        }

        /// <summary>
        /// Returns true for null, empty and whitespace-only text.
        /// </summary>
        internal static bool IsNullOrWhiteSpace(object value)
        {
            return string.IsNullOrWhiteSpace((string)value);
        }

        internal static void SetXmlAttribute(object element, object name, object value)
        {
            ((System.Xml.XmlElement)element).SetAttribute((string)name, (string)value);
        }

        internal static void SaveXmlToFile(object document, object path)
        {
            ((System.Xml.XmlDocument)document).Save((string)path);
        }

        internal static void LogFatal(object message, object exception)
        {
            LogFileHelper.LoggerManagerHelp.AddFatal((string)message, (Exception)exception);
        }

        internal static void SaveXmlToStream(object document, object stream)
        {
            ((System.Xml.XmlDocument)document).Save((Stream)stream);
        }

        internal static void DisposeObject(object value)
        {
            ((IDisposable)value).Dispose();
        }

        internal static object GetChildNodes(object node)
        {
            return ((System.Xml.XmlNode)node).ChildNodes;
        }

        /// <summary>
        /// The enumerator starts before the first node, so AdvanceEnumerator must return true
        /// before GetEnumeratorCurrent yields a node.
        /// </summary>
        internal static object GetNodeListEnumerator(object nodeList)
        {
            return ((System.Xml.XmlNodeList)nodeList).GetEnumerator();
        }

        internal static object GetEnumeratorCurrent(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).Current;
        }

        internal static object GetNodeName(object node)
        {
            return ((System.Xml.XmlNode)node).Name;
        }
    }
}
