using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace CCWin.SkinControl
{
   public partial class FrmCapture:Form
   {
        private void DrawShapeOnMouse(object sender, MouseEventArgs e)
        {
            anchorPoint = e.Location;
            if (imageBox.SelectedRectangle.Contains(e.Location) && AnyButtonChecked() && imageBox.IsDrawed)
            {
                this.Cursor = Cursors.Cross;
            }
            else if (!imageBox.SelectedRectangle.Contains(e.Location))
            {
                this.Cursor = Cursors.Default;
            }
            if (imageBox.IsMoving && toolPanel.Visible)
            {
                LayoutToolbar();
            }
            if (!isSelecting || baseLayer == null)
            {
                return;
            }
            Graphics g = Graphics.FromImage(baseLayer);
            try
            {
                int w = 1;
                if (brushButton.IsSelected)
                {
                    w = 3;
                }
                if (eraserButton.IsSelected)
                {
                    w = 5;
                }
                Pen p = new Pen(colorBox.SelectedColor, w);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                Rectangle selection = imageBox.SelectedRectangle;
                if (rectangleButton.IsSelected)
                {
                    int x2 = e.X - lastMousePoint.X > 0 ? lastMousePoint.X : e.X;
                    int y2 = e.Y - lastMousePoint.Y > 0 ? lastMousePoint.Y : e.Y;
                    g.Clear(Color.Transparent);
                    g.DrawRectangle(p, x2 - selection.Left, y2 - selection.Top, Math.Abs(e.X - lastMousePoint.X), Math.Abs(e.Y - lastMousePoint.Y));
                    imageBox.Invalidate();
                }
                if (selectButton.IsSelected)
                {
                    g.Clear(Color.Transparent);
                    g.DrawEllipse(p, lastMousePoint.X - selection.Left, lastMousePoint.Y - selection.Top, e.X - lastMousePoint.X, e.Y - lastMousePoint.Y);
                    imageBox.Invalidate();
                }
                if (copyButton.IsSelected)
                {
                    g.Clear(Color.Transparent);
                    AdjustableArrowCap lineArrow = new AdjustableArrowCap(5, 5, true);
                    p.CustomStartCap = lineArrow;//设置自定义箭头  
                    g.DrawLine(p, new Point(lastMousePoint.X - selection.X, lastMousePoint.Y - selection.Y), new Point(anchorPoint.X - selection.X, anchorPoint.Y - selection.Y));
                    imageBox.Invalidate();
                }
                if (textButton.IsSelected)
                {
                    Point start = new Point(lastMousePoint.X - selection.X, lastMousePoint.Y - selection.Y);
                    p.LineJoin = LineJoin.Round;
                    g.DrawLine(p, start, new Point(e.X - selection.X, e.Y - selection.Y));
                    lastMousePoint = e.Location;
                    imageBox.Invalidate();
                }
                p.Dispose();
            }
            finally
            {
                if (g != null)
                    g.Dispose();
            }
        }

        private void HandleImageMouseUp(object sender, MouseEventArgs e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                this.Capture = false;
                imageBox.ClearDraw();
                imageBox.IsDrawOperationDot = false;
                bitmapHistory.Clear();
                sourceImage = null;
                baseLayer = null;
                ResetButtonStates();
                toolPanel.Visible = false;
                colorPanel.Visible = false;
            }
            if (!imageBox.IsDrawed)
            {
                this.Capture = false;
                imageBox.IsDrawOperationDot = false;
            }
            else if (!toolPanel.Visible)
            {
                LayoutToolbar();
                toolPanel.Visible = true;
                sourceImage = (Bitmap)imageBox.GetResultBmp();
                baseLayer = new Bitmap(sourceImage.Width, sourceImage.Height);
            }
            if (imageBox.Cursor == Cursors.SizeAll && lastMousePoint != e.Location)
            {
                sourceImage.Dispose();
                sourceImage = (Bitmap)imageBox.GetResultBmp();
            }
            if (!isSelecting)
            {
                return;
            }
            Cursor.Clip = Rectangle.Empty;
            isSelecting = false;
            if (e.Location != lastMousePoint || textButton.IsSelected)
            {
                CaptureFrame();
            }
        }

        private void PaintImageBox(object sender, PaintEventArgs e)
        {
            Graphics graphics =  e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            if (bitmapHistory.Count > 0)
            {
                graphics.DrawImage(bitmapHistory[bitmapHistory.Count - 1], imageBox.SelectedRectangle.Location);
            }
            if (baseLayer != null)
            {
                graphics.DrawImage(baseLayer, imageBox.SelectedRectangle.Location);
            }
        }

        private void AdjustFontSizeBoxWidth(object sender, EventArgs e)
        {
            Size size = TextRenderer.MeasureText(fontSizeBox.Text, fontSizeBox.Font);
            fontSizeBox.Size = size.IsEmpty ? new Size(50, fontSizeBox.Font.Height) : size;
        }

        private void DrawTextOverlay(object sender, CancelEventArgs e)
        {
            fontSizeBox.Visible = false;
            if (string.IsNullOrEmpty(fontSizeBox.Text.Trim()))
            {
                fontSizeBox.Text = "";
                return;
            }
            Graphics graphics = Graphics.FromImage(sourceImage);
            try
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                SolidBrush brush = new SolidBrush(colorBox.SelectedColor); //画刷
                graphics.DrawString(fontSizeBox.Text, fontSizeBox.Font, brush, fontSizeBox.Left - imageBox.SelectedRectangle.Left, fontSizeBox.Top - imageBox.SelectedRectangle.Top);
                brush.Dispose();
                fontSizeBox.Text = "";
                CaptureFrame();
                imageBox.Invalidate();
            }
            finally
            {
                if (graphics != null)
                    graphics.Dispose();
            }
        }

        private void UpdateFontSize(object sender, EventArgs e)
        {
            int size = 10;
            if (brushButton.IsSelected)
            {
                size = 12;
            }
            if (eraserButton.IsSelected)
            {
                size = 14;
            }
            if (fontSizeBox.Font.Size != size)
            {
                Font oldFont = fontSizeBox.Font;
                fontSizeBox.Font = new Font(this.Font.FontFamily, size);
                if (oldFont != this.Font)
                {
                    oldFont.Dispose();
                }
            }
        }

        private void RefreshCanvas(object sender, EventArgs e)
        {
            Graphics g = Graphics.FromImage(baseLayer);
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.Clear(Color.Transparent);
            }
            finally
            {
                if (g != null)
                    g.Dispose();
            }
            if (bitmapHistory.Count > 0)
            {
                bitmapHistory.RemoveAt(bitmapHistory.Count - 1);
                if (bitmapHistory.Count > 0)
                {
                    sourceImage = bitmapHistory[bitmapHistory.Count - 1].Clone() as Bitmap;
                }
                else
                {
                    sourceImage = (Bitmap)imageBox.GetResultBmp();
                }
                imageBox.Invalidate();
                return;
            }
            this.Capture = false;
            imageBox.ClearDraw();
            imageBox.IsDrawOperationDot = false;
            toolPanel.Visible = false;
            colorPanel.Visible = false;
        }
    }
}
