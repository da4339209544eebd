/*
 * Paints translucent glass highlights with GDI+, either as a strip along one edge of a rectangle
 * or as a lens-like ellipse. For the rectangular effect, the factor is checked first, then a strip
 * is cut from the owner rectangle along the chosen edge. The strip takes its rounded corners from
 * the owner's round style, and the linear-gradient fill is handed to BasicBlockPainter. For the
 * ellipse, a path-gradient fill is used whose bright center is moved toward the chosen edge. The
 * shorter overloads only fill in defaults and chain to the full versions, and no state is kept
 * between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.Imaging
{
    /// <summary>
    /// 玻璃纹理效果绘制器
    /// </summary>
    public class GlassPainter
    {
        public GlassPainter() { }

        /// <summary>
        /// 根据框架矩形获取一个玻璃条状矩形
        /// </summary>
        /// <param name="rect">框架矩形</param>
        /// <param name="position">玻璃纹理效果位置</param>
        /// <param name="lengthFactor">玻璃条动态长度因数</param>
        /// <returns>返回一个玻璃条状矩形</returns>
        /// <remarks>
        /// 指定参数得到的矩形尺寸可能为 0 ,
        /// 但程序会正常工作（当玻璃区域因数处于有效值范围 (0F, 1F) 内时）。
        /// </remarks>
        static Rectangle GetLineRectangle(Rectangle rect, GlassPosition position, float lengthFactor)
        {
            // Width and height start as the full owner size, so Fill (or any position with no case
            // below) returns the whole rectangle unchanged.
            int width = rect.Width, height = rect.Height;
            Point offset = rect.Location; // offset

            switch (position)
            {
                case GlassPosition.Left:
                    // The cast truncates toward zero. For example, a width of 100 with factor 0.33
                    // gives a strip 33 wide.
                    width = (int)((rect.Width) * lengthFactor);
                    break;
                case GlassPosition.Top:
                    height = (int)((rect.Height) * lengthFactor);
                    break;
                case GlassPosition.Right:
                    width = (int)((rect.Width) * lengthFactor);
                    // The strip is pushed against the right edge. For example, rect (10,20,100,40)
                    // with factor 0.5 gives width 50 and a location of (60,20).
                    offset.Offset(rect.Width - width, 0);
                    break;
                case GlassPosition.Bottom:
                    height = (int)((rect.Height) * lengthFactor);
                    // The strip is pushed against the bottom edge. For example, rect
                    // (10,20,100,40) with factor 0.5 gives height 20 and a location of (10,40).
                    offset.Offset(0, rect.Height - height);
                    break;
            }
            return new Rectangle(offset, new Size(width, height));
        }

        /// <summary>
        /// Chooses the strip's rounded corners. The strip may only round the corners it shares with
        /// the owner, and only when the owner rounds that side or all sides.
        /// </summary>
        static RoundStyle GetLineRoundType(GlassPosition position, int radius, RoundStyle ownerRoundType)
        {
            // A radius below 2 is treated as no visible rounding, so the strip gets square corners
            // regardless of position.
            if (radius < 2 || ownerRoundType == RoundStyle.None)
            {
                return RoundStyle.None;
            }

            switch (position)
            {
                case GlassPosition.Fill:
                    // Fill covers the whole owner, so the owner's style is passed through as is.
                    return ownerRoundType;
                case GlassPosition.Top:
                    if (ownerRoundType == RoundStyle.All || ownerRoundType == RoundStyle.Top)
                    {
                        return RoundStyle.Top;
                    }
                    break;
                case GlassPosition.Right:
                    if (ownerRoundType == RoundStyle.All || ownerRoundType == RoundStyle.Right)
                    {
                        return RoundStyle.Right;
                    }
                    break;
                case GlassPosition.Left:
                    if (ownerRoundType == RoundStyle.All || ownerRoundType == RoundStyle.Left)
                    {
                        return RoundStyle.Left;
                    }
                    break;
                case GlassPosition.Bottom:
                    if (ownerRoundType == RoundStyle.All || ownerRoundType == RoundStyle.Bottom)
                    {
                        return RoundStyle.Bottom;
                    }
                    break;
            }
            // This is reached when the owner rounds only a different side than the strip's edge.
            // For example, a Top strip on a Bottom-rounded owner gets square corners.
            return RoundStyle.None;
        }

        /// <summary>
        /// 绘制一个指定区域的矩形玻璃纹理效果。
        /// </summary>
        /// <param name="g">图形画面</param>
        /// <param name="ownerRect">父窗体实际矩形</param>
        /// <param name="ownerRadius">父窗体圆角半径</param>
        /// <param name="ownerRoundTye">父窗体圆角类型</param>
        /// <param name="position">玻璃纹理效果位置</param>
        /// <param name="angle">控制玻璃效果渐变角度</param>
        /// <param name="glassLengthFactor">玻璃矩形区域的因数 (0 F 不覆盖窗体</param>
        /// <param name="glassColor">玻璃条颜色 (按特定 Alpha 值画一条白线来实现)</param>
        /// <param name="alpha1">玻璃条色 Alpha 值</param>
        /// <param name="alpha2">玻璃条底色 Alpha 值</param>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect,
            int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle,
            float glassLengthFactor, Color glassColor, int alpha1, int alpha2)
        {
            // The negated comparison also rejects NaN, which would pass a plain "<= 0" test. Only
            // values strictly between 0 and 1 continue.
            if (!(glassLengthFactor > 0F) || glassLengthFactor >= 1F)
            {
                throw new ArgumentException("Factor值必须大于一！", "glassLengthFactor");
            }

            Rectangle lineRect = GetLineRectangle(ownerRect, position, glassLengthFactor);
            RoundStyle style = GetLineRoundType(position, ownerRadius, ownerRoundTye);

            // Truncation can leave a zero-size strip. For example, a height of 1 with factor 0.5
            // gives 0, and then nothing is painted.
            if (lineRect.Width < 1 || lineRect.Height < 1)
            {
                return;
            }

            // The gradient runs from the alpha1 shade to the alpha2 shade of the same colour along
            // the given angle. The owner radius is passed so the rounded corners match the
            // owner's. Color.FromArgb throws if either alpha is outside 0–255.
            BasicBlockPainter.RenderLinearGradientBackground(g, lineRect,
                Color.FromArgb(alpha1, glassColor),
                Color.FromArgb(alpha2, glassColor),
                angle, ownerRadius, style);
        }

        /// <summary>
        /// 绘制一个圆角化矩形玻璃纹理效果
        /// </summary>
        /// <param name="g">图形画面</param>
        /// <param name="ownerRect">父窗体实际矩形</param>
        /// <param name="ownerRadius">父窗体圆角半径</param>
        /// <param name="ownerRoundTye">父窗体圆角类型</param>
        /// <remarks>效果位置为顶部，渐变角度为 90。</remarks>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect,
            int ownerRadius, RoundStyle ownerRoundTye)
        {
            // The defaults build up through the chain of overloads to position Top, angle 90,
            // factor 0.5, white, and alphas 220 and 60.
            RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, GlassPosition.Top, 90F);
        }

        /// <summary>
        /// 绘制一个圆角化矩形玻璃纹理效果
        /// </summary>
        /// <param name="g">图形画面</param>
        /// <param name="ownerRect">父窗体实际矩形</param>
        /// <param name="ownerRadius">父窗体圆角半径</param>
        /// <param name="ownerRoundTye">父窗体圆角类型</param>
        /// <param name="position">玻璃纹理效果位置</param>
        /// <param name="angle">控制玻璃效果渐变角度</param>
        /// <remarks>效果位置玻璃区域因数使用默认的 0.5。</remarks>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect,
            int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle)
        {
            // This continues the chain with the default factor of 0.5, so the strip covers half
            // the owner along the chosen edge.
            RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, 0.5F);
        }

        /// <summary>
        /// 绘制一个圆角化矩形玻璃纹理效果
        /// </summary>
        /// <param name="g">图形画面</param>
        /// <param name="ownerRect">父窗体实际矩形</param>
        /// <param name="ownerRadius">父窗体圆角半径</param>
        /// <param name="ownerRoundTye">父窗体圆角类型</param>
        /// <param name="position">玻璃纹理效果位置</param>
        /// <param name="angle">控制玻璃效果渐变角度</param>
        /// <param name="glassLengthFactor">玻璃矩形区域的因数 (0 F 不覆盖窗体</param>
        /// <remarks>玻璃条的默认颜色、Alpha1、Alpha2 参数值将使用内部定义的默认值。</remarks>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect,
            int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle,
            float glassLengthFactor)
        {
            // This ends the chain with white as the glass colour, 220 as the start alpha and 60 as
            // the end alpha.
            RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle,
                glassLengthFactor, Color.White, 220, 60);
        }

        /// <summary>
        /// 获取玻璃纹理锥形椭圆中心点
        /// </summary>
        /// <param name="rect">控件矩形</param>
        /// <param name="position">玻璃纹理效果位置</param>
        /// <param name="positionFactor">玻璃区域因数</param>
        /// <returns>返回玻璃纹理锥形椭圆中心点坐标</returns>
        static PointF GetEllipsePoint(Rectangle rect, GlassPosition position, float positionFactor)
        {
            // The center defaults to the middle of the rectangle, which is kept for Fill or any
            // other unmatched position.
            PointF center = new PointF(rect.X + (rect.Width * 0.5F), rect.Y + rect.Height * 0.5F);

            if (position == GlassPosition.Top)
            {
                // The factor is measured inward from the chosen edge. For example, rect
                // (0,0,99,49) at Top with factor 0.25 puts the center at (49.5, 12.25).
                center.Y = rect.Y + (rect.Height * positionFactor);
            }
            else
            {
                if (position == GlassPosition.Right)
                {
                    // Measuring back from Right mirrors Left. For example, width 100 with factor
                    // 0.25 puts the center 25 pixels in from the right edge.
                    center.X = rect.Right - (rect.Width * positionFactor);
                }
                else
                {
                    if (position == GlassPosition.Left)
                    {
                        center.X = rect.X + (rect.Width * positionFactor);
                    }
                    else
                    {
                        if (position == GlassPosition.Bottom)
                        {
                            center.Y = rect.Bottom - (rect.Height * positionFactor);
                        }
                    }
                }
            }
            return center;
        }

        /// <summary>
        /// 绘制一个椭圆型透镜玻璃纹理效果。
        /// </summary>
        /// <param name="g">绘图图面</param>
        /// <param name="ownerRect">椭圆矩形</param>
        /// <param name="position">玻璃纹理效果位置</param>
        /// <param name="positionFactor">玻璃区域因数</param>
        /// <param name="glassColor">中央中心颜色</param>
        /// <param name="alphaCenter">中央中心色 Alpha 值</param>
        /// <param name="alphaSurround">锥形环绕颜色 Alpha 值</param>
        public static void RenderEllipseGlass(Graphics g, Rectangle ownerRect,
            GlassPosition position, float positionFactor, Color glassColor,
            int alphaCenter, int alphaSurround)
        {
            // This uses the same strict (0, 1) range check as the rectangle version, so NaN is
            // rejected too.
            if (!(positionFactor > 0F) || positionFactor >= 1F)
            {
                throw new ArgumentException("Factor值必须大于一！", "positionFactor");
            }

            // AddEllipse spans X..X+Width, so shrinking the rectangle by one keeps the right and
            // bottom edges on the last pixel row and column inside the original rectangle. Because
            // ownerRect is a struct parameter, the caller's value is not changed.
            --ownerRect.Height;
            --ownerRect.Width;

            // After the shrink, a rectangle that was 1 pixel wide or tall becomes empty and is
            // skipped.
            if (ownerRect.Width < 1 || ownerRect.Height < 1)
            {
                return;
            }

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(ownerRect);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    // Moving the center toward an edge makes the bright spot sit off-center, which
                    // gives the lens highlight its shape.
                    brush.CenterPoint = GetEllipsePoint(ownerRect, position, positionFactor);
                    brush.CenterColor = Color.FromArgb(alphaCenter, glassColor);
                    // A single surround colour is applied to every boundary point of the ellipse,
                    // so the edge fades evenly to alphaSurround.
                    brush.SurroundColors = new Color[] { Color.FromArgb(alphaSurround, glassColor) };
                    // The fill is done inside the scope of a SmoothingModeGraphics created over g
                    // with AntiAlias, so the ellipse edge is drawn anti-aliased.
                    using (CCWin.SkinControl.SmoothingModeGraphics graphics = new CCWin.SkinControl.SmoothingModeGraphics(g, SmoothingMode.AntiAlias))
                    {
                        g.FillPath(brush, path);
                    }
                }
            }
        }

        /// <summary>
        /// 在特殊圆矩形上绘制一个透镜玻璃纹理效果(
        /// 玻璃色为 Color.White,中心颜色 Alpha 为 180, 锥形颜色 Alpha 为 40 )
        /// </summary>
        /// <param name="g">绘图图面。</param>
        /// <param name="rect">玻璃矩形。</param>
        /// <param name="position">玻璃纹理效果位置。</param>
        /// <param name="positionFactor">玻璃纹理效果因数。</param>
        public static void RenderEllipseGlass(Graphics g, Rectangle rect,
            GlassPosition position, float positionFactor)
        {
            // Supplies white with a center alpha of 180 and a surround alpha of 40.
            RenderEllipseGlass(g, rect, position, positionFactor, Color.White, 180, 40);
        }

        /// <summary>
        /// 在特殊圆矩形上绘制一个透镜玻璃纹理效果。
        /// (效果位置为顶部, 玻璃纹理效果因数为 0.25F,
        /// 玻璃条为 Color.White,中心颜色 Alpha 为 180, 锥形颜色 Alpha 为 40 )
        /// </summary>
        /// <param name="g">绘图图面。</param>
        /// <param name="rect">玻璃矩形。</param>
        public static void RenderEllipseGlass(Graphics g, Rectangle rect)
        {
            // Uses position Top with factor 0.25, so the highlight sits in the upper quarter of
            // the ellipse.
            RenderEllipseGlass(g, rect, GlassPosition.Top, 0.25F);
        }
    }
}
