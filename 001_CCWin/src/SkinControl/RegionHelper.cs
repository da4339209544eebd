/*
 * Sets a control's clipping region to a rounded path built from bounds, radius and corner style,
 * or clears it when RoundStyle.None is given.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using CCWin.SkinClass;


namespace CCWin.SkinControl
{
    public static class RegionHelper
    {
        public static void CreateRegion(Control control,Rectangle bounds,int radius,RoundStyle roundStyle)
        {
            if (roundStyle != RoundStyle.None)
            {
                GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, radius,roundStyle, true);
                try
                {
                    Region region = new Region(path);
                    // Widening by the one-pixel pen and uniting adds the outline itself, so pixels
                    // drawn along the border stay inside the region.
                    path.Widen(Pens.White);
                    region.Union(path);
                    // The old region is disposed before it is replaced.
                    if (control.Region != null)
                    {
                        control.Region.Dispose();
                    }
                    control.Region = region;
                }
                finally
                {
                    if (path != null) path.Dispose();
                }

            }
            else if (control.Region != null)
            {
                control.Region.Dispose();
                control.Region = null;
            }
        }
        public static void CreateRegion(Control control, Rectangle bounds)
        {
            // Uses the default radius of 8 on all corners.
            CreateRegion(control, bounds, 8, RoundStyle.All);
        }
    }
}
