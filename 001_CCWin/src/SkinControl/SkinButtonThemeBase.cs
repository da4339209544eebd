/*
 * Holds the default look of a skin button: inner padding, corner style and radius, a border,
 * background and text color for each button state, and a text font. The constructor fills every
 * setting, building a white color scheme in which one border color serves all states and the
 * hover, pressed and disabled backgrounds are derived from base colors. Dispose releases the font
 * the theme holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;
using System.Runtime.CompilerServices;
using System.Drawing.Design;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 按钮主题样式类
    /// </summary> 
    public class SkinButtonThemeBase : IDisposable
    {
        private Padding _innerPadding;
        private RoundStyle _roundedStyle;
        private Int32 _roundedRadius;
        private ButtonColorTable _colorTable;
        private Font _textFont;

        /// <summary>
        /// 获取或设置 按钮控件内部与文本的边距。
        /// (这将影响按钮的高度)
        /// </summary>
        public Padding InnerPadding { get => _innerPadding; set => _innerPadding = value; }
        /// <summary>
        /// 获取或设置 按钮边角样式
        /// </summary>
        public RoundStyle RoundedStyle { get => _roundedStyle; set => _roundedStyle = value; }
        /// <summary>
        /// 获取或设置 按钮边角弧度
        /// </summary>
        public Int32 RoundedRadius { get => _roundedRadius; set => _roundedRadius = value; }
        /// <summary>
        /// 获取或设置 按钮控件各状态下边框、背景、字体颜色方案
        /// </summary>
        public ButtonColorTable ColorTable { get => _colorTable; set => _colorTable = value; }
        /// <summary>
        /// 获取或设置 按钮文字的字体。
        /// </summary>
        public Font TextFont { get => _textFont; set => _textFont = value; }

        public SkinButtonThemeBase()
        {
            // Padding order is left, top, right, bottom, so text gets 16 pixels on each side and 6
            // above and below.
            InnerPadding = new Padding(16, 6, 16, 6);
            RoundedStyle = RoundStyle.All;
            RoundedRadius = 4;
            ColorTable = GetWhiteColorTable();
            TextFont = new Font("微软雅黑", 9);
        }

        /// <summary>
        /// 获取白色按钮颜色方案
        /// </summary>
        private ButtonColorTable GetWhiteColorTable()
        {
            ButtonColorTable colortable = new ButtonColorTable();
            Color baseBorderColor = Color.FromArgb(178, 183, 189);
            colortable.BorderColorDisabled = baseBorderColor;
            colortable.BorderColorPressed = baseBorderColor;
            colortable.BorderColorHover = baseBorderColor;
            colortable.BorderColorNormal = baseBorderColor;

            Color baseBackColor = Color.FromArgb(231, 236, 242);
            colortable.BackColorNormal = baseBackColor;
            // Hover lightens the normal background by 40 and pressed darkens it by 10, while the
            // disabled background is derived from gray instead.
            colortable.BackColorHover = CCWin.SkinClass.ColorHelper.GetLighterColor(baseBackColor,40);
            colortable.BackColorPressed = CCWin.SkinClass.ColorHelper.GetDarkerColor(baseBackColor,10);
            colortable.BackColorDisabled = CCWin.SkinClass.ColorHelper.GetLighterColor(Color.Gray, 90);

            colortable.ForeColorDisabled = Color.Gray;
            colortable.ForeColorHover = Color.Black;
            colortable.ForeColorNormal = Color.Black;
            colortable.ForeColorPressed = Color.Black;

            return colortable;
        }

        public void Dispose()
        {
            // The null check covers a caller setting TextFont to null; system fonts are skipped,
            // while the font built in the constructor is not one and so is disposed here.
            if (TextFont != null && !TextFont.IsSystemFont)
            {
                TextFont.Dispose();
            }
        }
    }
}
