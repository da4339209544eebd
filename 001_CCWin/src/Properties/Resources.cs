using System.Drawing;

namespace CCWin.Properties
{
    /// <summary>
    /// 程序集的资源。原图不在仓库中:每张图都是透明的占位图,大小按使用它的控件而定。
    /// </summary>
    internal class Resources
    {
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        /// <summary>控件使用的字体名。</summary>
        internal static string DefaultFont
        {
            get { return "微软雅黑"; }
        }

        internal static string UserText
        {
            get { return "UserText"; }
        }

        internal static string SkinDateTimePickerName
        {
            get { return "SkinDateTimePicker"; }
        }

        internal static Bitmap close_down_choose { get { return Blank(45, 20); } }
        internal static Bitmap close_choose { get { return Blank(45, 20); } }
        internal static Bitmap close_normal { get { return Blank(45, 20); } }
        internal static Bitmap maximize_down_choose { get { return Blank(25, 20); } }
        internal static Bitmap maximize_choose { get { return Blank(25, 20); } }
        internal static Bitmap maximize_normal { get { return Blank(25, 20); } }
        internal static Bitmap minimize_down_choose { get { return Blank(26, 20); } }
        internal static Bitmap minimize_choose { get { return Blank(26, 20); } }
        internal static Bitmap minimize_normal { get { return Blank(26, 20); } }
        internal static Bitmap restore_down_down_choose { get { return Blank(25, 20); } }
        internal static Bitmap restore_down_choose { get { return Blank(25, 20); } }
        internal static Bitmap restore_down_normal { get { return Blank(25, 20); } }
        internal static Bitmap palette { get { return Blank(165, 35); } }
        internal static Bitmap vignette { get { return Blank(16, 16); } }
        internal static Bitmap separator { get { return Blank(1, 20); } }
        internal static Bitmap fill { get { return Blank(16, 16); } }
        internal static Bitmap eraser { get { return Blank(16, 16); } }
        internal static Bitmap brush { get { return Blank(16, 16); } }
        internal static Bitmap pin { get { return Blank(16, 16); } }
        internal static Bitmap penSize { get { return Blank(16, 16); } }
        internal static Bitmap color { get { return Blank(16, 16); } }
        internal static Bitmap saveImage { get { return Blank(16, 16); } }
        internal static Bitmap save { get { return Blank(16, 16); } }
        internal static Bitmap ellipse { get { return Blank(16, 16); } }
        internal static Bitmap text { get { return Blank(16, 16); } }
        internal static Bitmap copy { get { return Blank(16, 16); } }
        internal static Bitmap select { get { return Blank(16, 16); } }
        internal static Bitmap rectangle { get { return Blank(16, 16); } }
        internal static Bitmap M_CloseNormal { get { return Blank(16, 16); } }
        internal static Bitmap M_CloseHover { get { return Blank(16, 16); } }
        internal static Bitmap skin { get { return Blank(16, 16); } }
        internal static Bitmap skin1 { get { return Blank(16, 16); } }
        internal static Bitmap AlDateTimePicker { get { return Blank(45, 21); } }
        internal static Bitmap InputMouse { get { return Blank(30, 22); } }
        internal static Bitmap Inputnormal { get { return Blank(30, 22); } }
        internal static Bitmap scrollbar_up { get { return Blank(16, 16); } }
        internal static Bitmap scrollbar_down { get { return Blank(16, 16); } }
        internal static Bitmap scrollbar_bottom { get { return Blank(16, 16); } }
        internal static Bitmap scrollbar_track { get { return Blank(16, 16); } }
        internal static Bitmap scrollbar_thumb { get { return Blank(16, 16); } }
        internal static Bitmap horizonal_bar_right { get { return Blank(16, 16); } }

        // 按名字隐藏的图片(用途见调用处)。
        internal static object lNFxifcr8a() { return Blank(45, 20); }
        internal static object HTtxaZwnbT() { return Blank(45, 20); }
        internal static object TUaxuwE5q0() { return Blank(45, 20); }
        internal static object LWRtiU560M() { return Blank(25, 20); }
        internal static object vaLtaG3P9g() { return Blank(25, 20); }
        internal static object xVNtuk2SFd() { return Blank(25, 20); }
        internal static object BUJtEvm94Q() { return Blank(26, 20); }
        internal static object rZdtk0r1TB() { return Blank(26, 20); }
        internal static object ELGtFa0WEw() { return Blank(26, 20); }
        internal static object SobqcKBFYh() { return Blank(25, 20); }
        internal static object nnAqETnLcT() { return Blank(25, 20); }
        internal static object nobqkuyssj() { return Blank(25, 20); }
        internal static object e2uxtY2uiY() { return Blank(16, 16); }
        internal static object OUkxxYPVdS() { return Blank(16, 16); }
        internal static object zQctxwGHoK() { return Blank(16, 16); }
        internal static object HpdtH4qHIl() { return Blank(16, 16); }
        internal static object vr1tPUlXat() { return Blank(16, 16); }
        internal static object AG1tLlgZm5() { return Blank(16, 16); }
    }
}
