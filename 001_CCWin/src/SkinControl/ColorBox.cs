/*
 * Shows a fixed-size palette bitmap from which the user picks a color by clicking. Mouse moves
 * store the pointer position and move a highlight square over the hovered swatch. A click reads
 * the bitmap pixel at that stored position, keeps it as the selection and raises ColorChanged.
 * OnPaint draws from the shared selectedColor and rectangle fields, so each handler updates those
 * fields before invalidating.
 */
namespace CCWin.SkinControl
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CCWin.Properties;
    using System.ComponentModel;

    [Designer(typeof(ColorBoxDesigner))]
    public partial class ColorBox : Control
    {
        private Color selectedColor = Color.Red;
        private Point mousePosition;
        /// <summary>
        /// Highlight square for the hovered swatch; an X and Y of -100 hide it by placing it
        /// outside the visible area.
        /// </summary>
        private Rectangle rectangle = new Rectangle(-100, -100, 14, 14);
        private Bitmap image = Resources.palette;
        /// <summary>
        /// Last pixel color seen under the pointer, so the highlight only moves and repaints when
        /// the hovered color changes.
        /// </summary>
        private Color moveColor;
        private IContainer components;

        public ColorBox()
        {
            this.InitializeComponent();
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.Name = "ColorBox";
            base.Size = new Size(0xcb, 50);
            base.ResumeLayout(false);
        }

        protected virtual void OnColorChanged(ColorChangedEventArgs e)
        {
            if (this.ColorChanged != null)
            {
                this.ColorChanged(this, e);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // A click event carries no position, so the pixel comes from the location stored by
            // the last OnMouseMove.
            Color clickedColor = this.image.GetPixel(this.mousePosition.X, this.mousePosition.Y);
            // Three fixed palette colors cannot be selected; clicking them neither changes the
            // selection nor raises the event.
            if (clickedColor.ToArgb() != Color.FromArgb(0xff, 0xfe, 0xfe, 0xfe).ToArgb()
                && clickedColor.ToArgb() != Color.FromArgb(0xff, 0x85, 0x8d, 0x97).ToArgb()
                && clickedColor.ToArgb() != Color.FromArgb(0xff, 110, 0x7e, 0x95).ToArgb())
            {
                if (ColorBox.IsColorDifferent(this.selectedColor, clickedColor))
                {
                    this.selectedColor = clickedColor;
                }
                // The repaint and the event happen even when the clicked color equals the current
                // selection.
                base.Invalidate();
                this.OnColorChanged(new ColorChangedEventArgs(clickedColor));
            }
            base.OnClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            this.mousePosition = e.Location;
            try
            {
                Rectangle clientRectangle = base.ClientRectangle;
                // Outside the client area the pixel lookup is skipped, and the highlight and
                // moveColor stay unchanged.
                if (!clientRectangle.Contains(this.mousePosition))
                {
                    return;
                }
                Color hoverColor = this.image.GetPixel(this.mousePosition.X, this.mousePosition.Y);
                if (ColorBox.IsColorDifferent(hoverColor, this.moveColor))
                {
                    // The three unselectable colors and the strip at x up to 39 hide the highlight
                    // instead of moving it.
                    if (hoverColor.ToArgb() == Color.FromArgb(0xff, 0xfe, 0xfe, 0xfe).ToArgb()
                        || hoverColor.ToArgb() == Color.FromArgb(0xff, 0x85, 0x8d, 0x97).ToArgb()
                        || hoverColor.ToArgb() == Color.FromArgb(0xff, 110, 0x7e, 0x95).ToArgb()
                        || e.X <= 0x27)
                    {
                        this.rectangle.X = this.rectangle.Y = -100;
                    }
                    else
                    {
                        // Snaps to one of two rows and to 15-pixel columns starting at 38; for
                        // e.X=60, e.Y=20 this gives X=(60-39)/15*15+38=53 and Y=17.
                        this.rectangle.Y = (e.Y > 0x11) ? 0x11 : 2;
                        this.rectangle.X = ((e.X - 0x27) / 15) * 15 + 0x26;
                    }
                    base.Invalidate();
                }
                this.moveColor = hoverColor;
            }
            finally
            {
                base.OnMouseMove(e);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.rectangle.X = this.rectangle.Y = -100;
            base.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // Draws the palette at 165x35, the same size that SetBoundsCore enforces.
            graphics.DrawImage(this.image, new Rectangle(0, 0, 0xa5, 0x23));
            graphics.DrawRectangle(Pens.SteelBlue, 0, 0, 0xa4, 0x22);
            using (SolidBrush brush = new SolidBrush(this.selectedColor))
            {
                // The selected color fills a 24-pixel square at the left of the palette.
                graphics.FillRectangle(brush, 9, 5, 0x18, 0x18);
            }
            graphics.DrawRectangle(Pens.DarkCyan, this.rectangle);
            base.OnPaint(e);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The requested width and height are ignored, so the control keeps 165x35 whatever
            // layout or the designer asks for.
            base.SetBoundsCore(x, y, 0xa5, 0x23, specified);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }
        }

        public delegate void ColorChangedHandler(object sender, ColorChangedEventArgs e);

        public event ColorChangedHandler ColorChanged;

        internal static bool IsColorDifferent(Color first, Color second)
        {
            // Color equality also compares whether a color is named, so Color.Red and
            // FromArgb(255, 255, 0, 0) count as different.
            return (first != second);
        }
    }
}
