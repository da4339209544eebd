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
        internal static object CloseDownBackImage() { return Blank(45, 20); }
        internal static object CloseMouseBackImage() { return Blank(45, 20); }
        internal static object CloseNormlBackImage() { return Blank(45, 20); }
        internal static object MaxDownBackImage() { return Blank(25, 20); }
        internal static object MaxMouseBackImage() { return Blank(25, 20); }
        internal static object MaxNormlBackImage() { return Blank(25, 20); }
        internal static object MiniDownBackImage() { return Blank(26, 20); }
        internal static object MiniMouseBackImage() { return Blank(26, 20); }
        internal static object MiniNormlBackImage() { return Blank(26, 20); }
        internal static object RestoreDownBackImage() { return Blank(25, 20); }
        internal static object RestoreMouseBackImage() { return Blank(25, 20); }
        internal static object RestoreNormlBackImage() { return Blank(25, 20); }
        internal static object TabImage1() { return Blank(16, 16); }
        internal static object TabImage2() { return Blank(16, 16); }
        internal static object TabImage3() { return Blank(16, 16); }
        internal static object TabImage4() { return Blank(16, 16); }
        internal static object TabImage5() { return Blank(16, 16); }
        internal static object TabImage6() { return Blank(16, 16); }
    }
}
