/*
 * Serializable search request that pairs a window handle with text to find on that window, plus an
 * any-word match option.
 */
using System;

namespace M_Model
{
    [Serializable]
    public class M_WindowText
    {
        public M_WindowText()
        {
            // Starts with a null handle, meaning no window is set yet.
            WindHandle = IntPtr.Zero;
            FindText = "";
        }
        /// <summary>
        /// 窗口句柄
        /// </summary>
        public IntPtr WindHandle { get; set; }

        /// <summary>
        /// 窗口上的要查找的文本
        /// </summary>
        public string FindText { get; set; }

        /// <summary>
        /// 查找文本中的多个词只要有一个匹配即可
        /// </summary>
        public bool ExtendedOr { get; set; }
    }
}
