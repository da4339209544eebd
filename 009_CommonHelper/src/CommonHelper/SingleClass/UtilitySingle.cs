/*
 * Static helpers for the launcher: they parse integers with a fallback, compare dotted version
 * strings segment by segment, dispose a control's children, list subfolders whose names look like
 * version numbers, and find an executable in a folder whose assembly name matches a fixed string.
 * The caller combines them: it sorts the folder list with the comparison, then probes each folder
 * with the executable search.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace CommonHelper.SingleClass
{
    /// <summary>
    /// 工具类
    /// </summary>
    public class UtilitySingle
    {
        /// <summary>
        /// 字符串转为数字类型
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="_default">默认值</param>
        /// <returns></returns>
        public static int ToInt(string str, int _default = 0)
        {
            // Any input that fails to parse, including null, empty text or values outside the int
            // range, gives the default instead of throwing.
            int value; return int.TryParse(str, out value) ? value : _default;
        }
        /// <summary>
        /// 比较版本号大小,ver1是否大于ver2
        /// </summary>
        /// <param name="ver1"></param>
        /// <param name="ver2"></param>
        /// <returns></returns>
        public static bool CompareVersion(string ver1, string ver2)
        {
            string[] ver2Arr;
            var isGreater = false;
            try
            {
                // Empty segments are dropped, so "1..2" splits into two parts. Segments that are
                // not numbers count as 0 through ToInt.
                var ver1Arr = ver1.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                ver2Arr = ver2.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                // Only ver1's segments drive the loop, and a missing ver2 segment counts as 0. For
                // "1.2.1" against "1.2", 1=1 and 2=2, then 1>0 gives true. For "1.2" against
                // "1.2.1", two equal segments give false.
                for (var i = 0; i < ver1Arr.Length; i++)
                {
                    var ver2Value = ver2Arr.Length <= i ? 0 : ToInt(ver2Arr[i]);
                    // The first unequal segment decides the result. Equal versions fall through
                    // and return false.
                    if (ver2Value > ToInt(ver1Arr[i]))
                        break;
                    if (ver2Value < ToInt(ver1Arr[i]))
                    {
                        isGreater = true;
                        break;
                    }
                }
            }
            catch
            {
            }
            // A null ver1 or ver2 makes Split throw, and the empty catch turns that into false.
            return isGreater;
        }
        /// <summary>
        /// 关闭窗体内所有自定义控件
        /// </summary>
        /// <param name="ctrl"></param>
        public static void DisposeControls(Control ctrl)
        {
            if (ctrl != null)
            {
                if (ctrl.IsDisposed)
                    return;
                // Children are copied out first, so disposing them does not change the Controls
                // collection while it is being enumerated.
                var list = new List<Control>();
                foreach (Control item in ctrl.Controls)
                    list.Add(item);
                // Every child is detached from the container before it is disposed. The container
                // itself is not disposed.
                ctrl.Controls.Clear();
                foreach (var item in list)
                    item.Dispose();
            }
        }
        /// <summary>
        /// 列出版本文件夹列表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetRevisionList(string path)
        {
            // Only the immediate subfolders are scanned, and a missing path throws to the caller.
            string[] dirs = Directory.GetDirectories(path);
            string fname = null;
            List<string> revisions = new List<string>();

            for (int i = 0; i < dirs.Length; i++)
            {
                // 取最后一个路径的名称
                fname = Path.GetFileName(dirs[i]);
                // Accepts names with at least one dot and only digits around the dots, such as
                // "2.10.3". Digit groups may be empty, so "." and "1." also match.
                if (System.Text.RegularExpressions.Regex.IsMatch(fname, @"^[0-9]*\.[0-9]*(\.[0-9]*)*$"))
                    revisions.Add(fname);
            }

            // Entries keep the order that GetDirectories returned; no sorting happens here.
            return revisions;
        }
        /// <summary>
        /// 获取启动程序路径
        /// </summary>
        /// <param name="filePathWelbenoChajian"></param>
        /// <returns></returns>
        public static bool GetStartExe(ref string filePathWelbenoChajian, string directory)
        {
            var found = false;
            // Only top-level .exe files are probed, in the order the file system returns them.
            string[] exeFiles = Directory.GetFiles(directory, "*.exe");
            string exeFile = null;
            for (int i = 0; i < exeFiles.Length; i++)
            {
                exeFile = exeFiles[i];

                if (File.Exists(exeFile))
                {
                    try
                    {
                        // Each file is loaded as an assembly and matched by assembly name,
                        // ignoring case. A file that fails to load throws, and the empty catch
                        // skips it. The first match ends the search.
                        if (string.Equals(@"Internal.dll", Assembly.LoadFile(exeFile).GetName().Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            found = true;
                            // The ref argument is written only on a match, so a failed search
                            // leaves the caller's value unchanged.
                            filePathWelbenoChajian = exeFile;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            return found;
        }
    }
}
