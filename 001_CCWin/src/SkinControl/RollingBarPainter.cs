/*
 * Draws three kinds of spinning wait indicator with GDI+: a ring of spokes, an arc, and a circle
 * with a small dot riding on it. Each static method first fills the whole target rectangle with
 * the background colour at high-speed smoothing. It then draws antialiased shapes centred in that
 * rectangle. No state is kept between calls, so changing startAngle from one call to the next
 * turns the figure. startAngle is in degrees, measured from the right-hand side, and because
 * screen Y grows downward, larger angles turn clockwise.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Stateless holder of static paint routines; every input arrives through parameters.
    /// </summary>
    public class RollingBarPainter
    {
        /// <summary>
        /// 模拟MetroFramework.Drawing.MetroPaint.ProgressBar.WaitingBar方法改写，用在转动的等待进度条上,默认形式的指针样式
        /// </summary>
        /// <param name="rect">转轮位置与大小</param>
        /// <param name="backColor">底色</param>
        /// <param name="startAngle">起始角度，在圆的正右方为0度方向</param>
        /// <param name="radius1">转轮内圆直径</param>
        /// <param name="radius2">转轮外圆直径</param>
        /// <param name="spokeNum">转轮指针条数</param>
        /// <param name="penWidth">转轮指针宽度</param>
        /// <param name="colorArray">色阶颜色列表</param>
        public static void RenderDefault(
            Graphics g,
            Rectangle rect,
            Color backColor,
            float startAngle,
            int radius1,
            int radius2,
            int spokeNum,
            float penWidth,
            Color[] colorArray)
        {
            // These checks guarantee at least one spoke and one colour per spoke, so the colour
            // lookup below never runs past the array.
            if (spokeNum < 1)
                throw new ArgumentException("spokeNum<1", "spokeNum");
            if (spokeNum > colorArray.Length)
                throw new ArgumentException("spokeNum>colorArray.Length", "spokeNum");
            // Painting the background over the whole rect first covers whatever was drawn there
            // before, so each call draws a complete frame.
            using (SolidBrush brush = new SolidBrush(backColor))
            using (new SmoothingModeGraphics(g, SmoothingMode.HighSpeed))
            {
                g.FillRectangle(brush, rect);
            }
            // Integer division puts the centre on whole pixels; a 25-pixel-wide rect gives an X
            // offset of 12.
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            PointF outerPoint = default(PointF);
            PointF innerPoint = default(PointF);
            // This is the angle between neighbouring spokes in radians: 2π divided by the spoke
            // count, so 8 spokes are π/4 (45°) apart.
            double spokeAngle = 6.2831853071795862 / spokeNum;
            double angle;
            // Converts degrees to radians for Math.Cos and Math.Sin; for example, 90 becomes π/2.
            startAngle = (float)(startAngle * 2f * Math.PI / 360d);
            using (new SmoothingModeGraphics(g, SmoothingMode.AntiAlias))
            using (Pen pen = new Pen(Color.White, penWidth)
            {
                StartCap = LineCap.Round,
                EndCap = LineCap.Round
            })
            {
                for (int i = 0; i < spokeNum; i++)
                {
                    angle = startAngle + spokeAngle * i;
                    // radius2 and radius1 are halved with integer division because they act as
                    // diameters; a value of 25 gives a 12-pixel reach from the centre.
                    outerPoint.X = center.X + (float)((radius2 / 2) * Math.Cos(angle));
                    outerPoint.Y = center.Y + (float)((radius2 / 2) * Math.Sin(angle));
                    innerPoint.X = center.X + (float)((radius1 / 2) * Math.Cos(angle));
                    innerPoint.Y = center.Y + (float)((radius1 / 2) * Math.Sin(angle));
                    // The validation above ensures colorArray.Length is at least spokeNum, so the
                    // first branch is taken and i % Length equals i. Spoke i therefore gets colour
                    // i, which produces the fading tail.
                    pen.Color = ((colorArray.Length >= spokeNum) ? colorArray[i %
                        colorArray.Length] : colorArray[i]);
                    g.DrawLine(pen, innerPoint, outerPoint);
                }
            }
        }

        /// <summary>
        /// 模拟MetroFramework.Drawing.MetroPaint.ProgressBar.WaitingBar方法改写，用在转动的等待进度条上,1/4圆弧样式
        /// </summary>
        /// <param name="rect">转轮位置与大小</param>
        /// <param name="backColor">底色</param>
        /// <param name="startAngle">起始角度，在圆的正右方为0度方向</param>
        /// <param name="radius">圆弧直径</param>
        /// <param name="baseColor">画笔颜色</param>
        public static void RenderChromeOneQuarter(
            Graphics g,
            Rectangle rect,
            Color backColor,
            float startAngle,
            int radius,
            Color baseColor)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            using (new SmoothingModeGraphics(g, SmoothingMode.HighSpeed))
            {
                g.FillRectangle(brush, rect);
            }
            // Builds a radius-by-radius square centred in rect; for a 40-wide rect and a radius of
            // 20, it starts 10 pixels in.
            Rectangle rectangle = new Rectangle(rect.X + (rect.Width - radius) / 2, rect.Y + (rect.Height - radius) / 2, radius, radius);
            using (Pen pen = new Pen(baseColor, 3f)
            {
                StartCap = LineCap.Round,
                EndCap = LineCap.Round
            })
            using (new SmoothingModeGraphics(g, SmoothingMode.AntiAlias))
            {
                // DrawArc takes degrees directly, so startAngle needs no conversion here. The arc
                // sweeps 120° clockwise from it.
                g.DrawArc(pen, rectangle, startAngle, 120f);
            }
        }

        /// <summary>
        /// 模拟MetroFramework.Drawing.MetroPaint.ProgressBar.WaitingBar方法改写，用在转动的等待进度条上,钻石指针样式
        /// </summary>
        /// <param name="rect">转轮位置与大小</param>
        /// <param name="backColor">底色</param>
        /// <param name="startAngle">起始角度，在圆的正右方为0度方向</param>
        /// <param name="radius">指针圆周直径</param>
        /// <param name="baseColor">指针圆周边框颜色</param>
        /// <param name="diamondColor">钻石小圆颜色</param>
        public static void RenderDiamondRing(
            Graphics g,
            Rectangle rect,
            Color backColor,
            float startAngle,
            int radius,
            Color baseColor,
            Color diamondColor)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            using (new SmoothingModeGraphics(g, SmoothingMode.HighSpeed))
            {
                g.FillRectangle(brush, rect);
            }
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            // Converted to radians only for the trigonometry that places the dot; the ellipse
            // below does not use it.
            startAngle = (float)(startAngle * 2f * Math.PI / 360d);
            using (new SmoothingModeGraphics(g, SmoothingMode.AntiAlias))
            {
                float diamondSize = 4f;
                PointF diamondCenter = PointF.Empty;
                Rectangle rectangle = new Rectangle(rect.X + (rect.Width - radius) / 2, rect.Y + (rect.Height - radius) / 2, radius, radius);
                // Places the dot on the circle's edge. Because radius acts as a diameter it is
                // halved, so startAngle 0 with radius 30 gives center.X + 15.
                diamondCenter.X = center.X + (float)(Math.Cos(startAngle) * radius / 2d);
                diamondCenter.Y = center.Y + (float)(Math.Sin(startAngle) * radius / 2d);
                using (Pen pen = new Pen(baseColor))
                {
                    g.DrawEllipse(pen, rectangle);
                }
                // Offsets by half of diamondSize so the 4-pixel dot is centred on the computed
                // point rather than hanging from it.
                RectangleF diamondRect = new RectangleF(diamondCenter.X - diamondSize / 2f, diamondCenter.Y - diamondSize / 2f, diamondSize, diamondSize);
                using (SolidBrush brush = new SolidBrush(diamondColor))
                {
                    g.FillEllipse(brush, diamondRect);
                }
            }
        }
    }
}
