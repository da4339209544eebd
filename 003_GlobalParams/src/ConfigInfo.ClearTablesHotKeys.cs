/*
 * Converts between the XML settings file and in-memory settings for clear tables, hotkeys,
 * rectangles and points. SetSetClearTable replaces a named node's children with one wetData
 * element per M_ClearTable and saves the document under clearLock. GetClearTable reads those
 * children back and applies defaults for missing attributes. KeyGroup is written as "modifier;key"
 * integers and parsed back through GetHotKeyFromChar and GetHotKey, so the writer and the reader
 * must keep that format in step.
 */
using System;
using LogFileHelper;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Diagnostics;

using M_Model;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        

        #region 操作配置文件-硬件相关配置

        /// <summary>
        /// 工具方法
        /// </summary>
        private static DisturbImage FindDisturbImage(object d)
        {
            // The result starts as the enum default. A blank input, or text that matches no entry
            // in DisturbImages, returns that default.
            DisturbImage result = default(DisturbImage);
            if (!string.IsNullOrWhiteSpace(Convert.ToString(d)))
            {
                foreach (var item in DisturbImages)
                {
                    // The match compares enum names as text, so the stored text must equal an
                    // entry's ToString exactly, including case.
                    if (item.ToString() == d.ToString())
                    {
                        result = (DisturbImage)item;
                        break;
                    }
                }
            }
            return result;
        }


        private static Rectangle ParseRectangle(object d)
        {
            if (string.IsNullOrWhiteSpace(Convert.ToString(d)))
            {
                return Rectangle.Empty;
            }
            // The input must have exactly four ';'-separated parts. For example, "10;20;300;40"
            // gives X 10, Y 20, width 300 and height 40, while "10;20;300" gives Rectangle.Empty.
            string[] parts = d.ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            Rectangle r = default(Rectangle);
            if (parts.Length == 4)
            {
                r.X = parts[0].ToIntGlobal();
                r.Y = parts[1].ToIntGlobal();
                r.Width = parts[2].ToIntGlobal();
                r.Height = parts[3].ToIntGlobal();
                return r;
            }
            return Rectangle.Empty;
        }



        private static Point ParsePoint(object d)
        {
            Point p = Point.Empty;
            // Needs at least two parts, and any extra parts are ignored. For example, "5;7;9"
            // gives (5,7), while "5" keeps Point.Empty.
            string[] parts = d.ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 1)
            {
                p = default(Point);
                p.X = parts[0].ToIntGlobal();
                p.Y = parts[1].ToIntGlobal();
            }
            return p;
        }

        #endregion

        #region 操作配置文件-快捷灌溉配置


        public static void SetSetClearTable(List<M_ClearTable> list, string nodeName)
        {
            XmlDocument xml = GetAllSetUpIni;
            // The find-or-create step, the clearing, the rewrite and the save all run under
            // clearLock, so two writers cannot interleave their edits to the node.
            lock (clearLock)
            {
                XmlNode rootNode = xml.SelectSingleNode(LookupString(256));
                XmlNode newNode = GetSetUpNode(nodeName);
                if (null == newNode)
                {
                    newNode = xml.CreateElement(nodeName);
                    rootNode.AppendChild(newNode);
                }
                else
                {
                    // The first child is removed repeatedly instead of looping over ChildNodes,
                    // because that collection shrinks with each removal.
                    while (null != newNode.ChildNodes && newNode.ChildNodes.Count > 0)
                    {
                        XmlNode child = newNode.ChildNodes[0];
                        newNode.RemoveChild(child);
                    }
                }

                // A null list still clears the node and saves it, leaving it with no children.
                if (null != list)
                {
                    foreach (var item in list)
                    {
                        XmlElement node = xml.CreateElement("wetData");
                        node.SetAttribute("Index", item.Index.ToString());
                        node.SetAttribute("TimeSpan", item.TimeSpan.ToString());
                        node.SetAttribute("Way", item.Way.ToString());
                        node.SetAttribute("Step", item.Step.ToString());
                        // The modifier and the key are stored as their integer Keys values. For
                        // example, Ctrl+A is stored as "131072;65".
                        node.SetAttribute("KeyGroup", (int)item.KeyGroup.RealKeyModifier + ";" + (int)item.KeyGroup.Key);
                        if (null != item.Location)
                        {
                            // Location is written only when it has a value. When it is absent,
                            // GetClearTable reads Location back as null.
                            node.SetAttribute("Location", item.Location.Value.X + ";" + item.Location.Value.Y);
                        }
                        node.SetAttribute("Enablehuitian", item.EnableHuitian ? "1" : "0");
                        newNode.AppendChild(node);
                    }
                }
                bool saved = Save(xml);
                LogFileHelper.LoggerManagerHelp.AddInfo("pid:["+Process.GetCurrentProcess().Id+"]保存快捷灌溉:"+ nodeName+"数值:"+(saved?"成功":"失败")+"操作窗体:");
            }
        }

        /// <summary>
        /// 根节点操作-获取清格表
        /// </summary>
        public static List<M_ClearTable> GetClearTable(string nodeName)
        {
            List<M_ClearTable> list = new List<M_ClearTable>();
            XmlNode parent = GetSetUpNode(nodeName);
            if (null != parent)
            {
                // Every child is read, whatever its element name, and each child becomes one
                // M_ClearTable.
                foreach (XmlNode node in parent.ChildNodes)
                {
                    Point? location;
                    string[] locationArgs;
                    if (null != node.Attributes["Location"])
                    {
                        locationArgs = node.Attributes["Location"].InnerText.Split(new string[] { ";", ",", "," }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        locationArgs = new string[] { "" };
                    }
                    // Location needs exactly two parts after splitting. For example, "30;40" gives
                    // (30,40), while a missing attribute or "30" gives null.
                    if (locationArgs.Length == 2)
                    {
                        location = new Point(locationArgs[0].ToIntGlobal(), locationArgs[1].ToIntGlobal());
                    }
                    else
                    {
                        location = null;
                    }

                    M_ClearTable clearTable = new M_ClearTable();
                    if (null != node.Attributes["Index"])
                    {
                        clearTable.Index = node.Attributes["Index"].InnerText.ToIntGlobal();
                    }
                    else
                    {
                        // A missing Index becomes 1, and a missing Way becomes 0.
                        clearTable.Index = 1;
                    }

                    if (null != node.Attributes["KeyGroup"])
                    {
                        clearTable.KeyGroup = GetHotKeyFromChar(node.Attributes["KeyGroup"].InnerText);
                    }

                    clearTable.Location = location;
                    if (null != node.Attributes["Way"])
                    {
                        clearTable.Way = node.Attributes["Way"].InnerText.ToIntGlobal();
                    }
                    else
                    {
                        clearTable.Way = 0;
                    }
                    if (null != node.Attributes["TimeSpan"])
                    {
                        clearTable.TimeSpan = node.Attributes["TimeSpan"].InnerText.ToIntGlobal(10);
                    }
                    else
                    {
                        // A missing TimeSpan becomes 100.
                        clearTable.TimeSpan = 100;
                    }
                    if (null != node.Attributes["Step"])
                    {
                        clearTable.Step = node.Attributes["Step"].InnerText.ToIntGlobal(1);
                    }
                    else
                    {
                        // A missing Step becomes 0.
                        clearTable.Step = 0;
                    }

                    if(null != node.Attributes["Enablehuitian"])
                    {
                        // A present but blank Enablehuitian counts as enabled. Otherwise only "1"
                        // enables it. When the attribute is missing, the M_ClearTable default is
                        // left unchanged.
                        var enabled = true;
                        var enablehuitian = node.Attributes["Enablehuitian"].InnerText;
                        if(!string.IsNullOrWhiteSpace(enablehuitian))
                        {
                            enabled = enablehuitian == "1";
                        }
                        clearTable.EnableHuitian = enabled;
                    }
                    list.Add(clearTable);
                }
            }
            return list;
        }

        #endregion

        #region 快捷键


        public static M_HotKey GetHotKey(string key)
        {

            if (string.IsNullOrWhiteSpace(key))
                return new M_HotKey();
            // Both ';' and '|' separate the values, so "131072|65" and "131072;65" parse the same
            // way.
            string[] hotKeyArgs = key.Split(new string[] { ";", "|" }, StringSplitOptions.RemoveEmptyEntries);

            return GetHotKey(hotKeyArgs);
        }


        public static M_HotKey GetHotKeyFromChar(string keysChar)
        {
            if (string.IsNullOrWhiteSpace(keysChar))
                return new M_HotKey();
            var args = keysChar.Split(new[] { ";", "|" }, StringSplitOptions.RemoveEmptyEntries);
            return GetHotKey(args);
        }


        public static M_HotKey GetHotKey(string[] _values)
        {
            M_HotKey key = new M_HotKey();
            Keys k;

            foreach (var item in _values)
            {
                // Each part is cast to Keys. For example, for "131072;65", the value 131072
                // (Keys.Control) sets CtrlKey and 65 (Keys.A) goes to SetKeyModifier. Keys.Alt
                // sets AltKey, and Shift or any other value goes to SetKeyModifier.
                k = (Keys)item.ToIntGlobal();
                if (Keys.Control == k)
                {
                    key.CtrlKey = true;
                }
                else if (Keys.Alt == k)
                {
                    key.AltKey = true;
                }
                else
                {
                    key.SetKeyModifier(k);
                }
            }

            return key;
        }

        #endregion

       

        /// <summary>
        /// These three properties read and write the static URL fields of ConfigInfo without any
        /// checks.
        /// </summary>
        public static string UrlSunFlower
        {
            get { return ConfigInfo.urlSunFlower; }
            set { ConfigInfo.urlSunFlower = value; }
        }

        public static string UrlSerialPortMointort
        {
            get { return ConfigInfo.urlSerialPortMonitor; }
            set { ConfigInfo.urlSerialPortMonitor = value; }
        }

        public static string UrlVirtualPort
        {
            get { return ConfigInfo.urlVirtualPort; }
            set { ConfigInfo.urlVirtualPort = value; }
        }

    }
}
