using System.Drawing;

namespace CCWin.SkinClass
{
    public static class DrawHelper
    {
        /// <summary>
        /// 绘制背景图片。
        /// </summary>
        /// <param name="method">true 按九宫格拉伸(四角各留 5 像素),false 整张拉伸。</param>
        public static void RendererBackground(Graphics g, Rectangle rect, Image backImg, bool method)
        {
            if (method)
            {
                ImageDrawRect.DrawRect(g, (Bitmap)backImg, rect, Rectangle.FromLTRB(5, 5, 5, 5), 1, 1);
            }
            else
            {
                g.DrawImage(backImg, rect, 0, 0, backImg.Width, backImg.Height, GraphicsUnit.Pixel);
            }
        }
    }
}
