/*
 * Handles drawing for the screen-capture form. A finished selection is copied into sourceImage,
 * alongside a transparent strokeLayer of the same size. Mouse moves paint the current shape onto
 * strokeLayer in coordinates relative to the selection, and mouse-up and text entry then call
 * CaptureFrame. Paint draws the newest bitmapHistory snapshot, then strokeLayer, at the
 * selection's location. Undo clears strokeLayer and pops bitmapHistory.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace CCWin.SkinControl
{
   public partial class FrmCapture:Form
   {
        private void OnImageMouseMove(object sender, MouseEventArgs e)
        {
            anchorPoint = e.Location;
            // When the mouse is inside the selection but no tool is checked, the cursor is left
            // unchanged.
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
            // Shapes are drawn only while isDrawing is set, and only once strokeLayer exists after
            // the selection is finished.
            if (!isDrawing || strokeLayer == null)
            {
                return;
            }
            Graphics g = Graphics.FromImage(strokeLayer);
            try
            {
                int penWidth = 1;
                // The width is 1, 3 or 5; the large check comes last, so it wins if both size
                // buttons are selected.
                if (mediumSizeButton.IsSelected)
                {
                    penWidth = 3;
                }
                if (largeSizeButton.IsSelected)
                {
                    penWidth = 5;
                }
                Pen p = new Pen(colorBox.SelectedColor, penWidth);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                Rectangle selection = imageBox.SelectedRectangle;
                if (rectangleButton.IsSelected)
                {
                    // The rectangle's corner is the smaller of start and current on each axis,
                    // shifted into strokeLayer coordinates. For example, start (50,40), mouse
                    // (30,60) and selection at (10,10) give a 20x20 rectangle at (20,30). Clearing
                    // first keeps only the latest shape as a preview.
                    int x2 = e.X - lastMousePoint.X > 0 ? lastMousePoint.X : e.X;
                    int y2 = e.Y - lastMousePoint.Y > 0 ? lastMousePoint.Y : e.Y;
                    g.Clear(Color.Transparent);
                    g.DrawRectangle(p, x2 - selection.Left, y2 - selection.Top, Math.Abs(e.X - lastMousePoint.X), Math.Abs(e.Y - lastMousePoint.Y));
                    imageBox.Invalidate();
                }
                if (ellipseButton.IsSelected)
                {
                    g.Clear(Color.Transparent);
                    g.DrawEllipse(p, lastMousePoint.X - selection.Left, lastMousePoint.Y - selection.Top, e.X - lastMousePoint.X, e.Y - lastMousePoint.Y);
                    imageBox.Invalidate();
                }
                if (arrowButton.IsSelected)
                {
                    g.Clear(Color.Transparent);
                    AdjustableArrowCap lineArrow = new AdjustableArrowCap(5, 5, true);
                    // Because this is a start cap, the arrowhead sits at the drag's start point.
                    p.CustomStartCap = lineArrow;//设置自定义箭头  
                    g.DrawLine(p, new Point(lastMousePoint.X - selection.X, lastMousePoint.Y - selection.Y), new Point(anchorPoint.X - selection.X, anchorPoint.Y - selection.Y));
                    imageBox.Invalidate();
                }
                if (penButton.IsSelected)
                {
                    Point start = new Point(lastMousePoint.X - selection.X, lastMousePoint.Y - selection.Y);
                    p.LineJoin = LineJoin.Round;
                    g.DrawLine(p, start, new Point(e.X - selection.X, e.Y - selection.Y));
                    // The pen tool never clears; it draws segment by segment, advancing
                    // lastMousePoint so each segment starts where the previous one ended.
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
                // A right click abandons the capture: the history and both bitmaps are dropped,
                // the buttons are reset and both panels are hidden.
                this.Capture = false;
                imageBox.ClearDraw();
                imageBox.IsDrawOperationDot = false;
                bitmapHistory.Clear();
                sourceImage = null;
                strokeLayer = null;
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
                // The first mouse-up after a selection exists shows the toolbar, copies the
                // selection into sourceImage and creates a blank strokeLayer of the same size.
                LayoutToolbar();
                toolPanel.Visible = true;
                sourceImage = (Bitmap)imageBox.GetResultBmp();
                strokeLayer = new Bitmap(sourceImage.Width, sourceImage.Height);
            }
            // When the SizeAll cursor is showing and the mouse has moved, sourceImage is taken
            // again from imageBox.
            if (imageBox.Cursor == Cursors.SizeAll && lastMousePoint != e.Location)
            {
                sourceImage.Dispose();
                sourceImage = (Bitmap)imageBox.GetResultBmp();
            }
            if (!isDrawing)
            {
                return;
            }
            Cursor.Clip = Rectangle.Empty;
            isDrawing = false;
            // The pen tool advances lastMousePoint on every move, so an unchanged position does
            // not mean nothing was drawn. The other tools commit only if the mouse has moved.
            if (e.Location != lastMousePoint || penButton.IsSelected)
            {
                CaptureFrame();
            }
        }

        private void PaintImageBox(object sender, PaintEventArgs e)
        {
            Graphics graphics =  e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The committed snapshot is drawn first and the in-progress layer on top of it; both
            // are the size of the selection and placed at its location.
            if (bitmapHistory.Count > 0)
            {
                graphics.DrawImage(bitmapHistory[bitmapHistory.Count - 1], imageBox.SelectedRectangle.Location);
            }
            if (strokeLayer != null)
            {
                graphics.DrawImage(strokeLayer, imageBox.SelectedRectangle.Location);
            }
        }

        private void AdjustTextInputBoxSize(object sender, EventArgs e)
        {
            Size size = TextRenderer.MeasureText(textInputBox.Text, textInputBox.Font);
            // Empty text measures as an empty size, so the box falls back to 50 pixels by one line
            // and stays visible.
            textInputBox.Size = size.IsEmpty ? new Size(50, textInputBox.Font.Height) : size;
        }

        private void DrawTextOverlay(object sender, CancelEventArgs e)
        {
            // Runs on Validating, when the box loses focus: whitespace-only text is discarded, and
            // any other text is drawn into sourceImage and committed.
            textInputBox.Visible = false;
            if (string.IsNullOrEmpty(textInputBox.Text.Trim()))
            {
                textInputBox.Text = "";
                return;
            }
            Graphics graphics = Graphics.FromImage(sourceImage);
            try
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                SolidBrush brush = new SolidBrush(colorBox.SelectedColor); //画刷
                // Box position minus selection origin gives image coordinates; e.g. a box at
                // (120,80) with the selection at (100,50) draws the text at (20,30).
                graphics.DrawString(textInputBox.Text, textInputBox.Font, brush, textInputBox.Left - imageBox.SelectedRectangle.Left, textInputBox.Top - imageBox.SelectedRectangle.Top);
                brush.Dispose();
                textInputBox.Text = "";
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
            if (mediumSizeButton.IsSelected)
            {
                size = 12;
            }
            if (largeSizeButton.IsSelected)
            {
                size = 14;
            }
            // Setting Font raises FontChanged again, and this check turns that second call into a
            // no-op. The old font is disposed unless it is the form's own Font object.
            if (textInputBox.Font.Size != size)
            {
                Font oldFont = textInputBox.Font;
                textInputBox.Font = new Font(this.Font.FontFamily, size);
                if (oldFont != this.Font)
                {
                    oldFont.Dispose();
                }
            }
        }

        private void UndoClick(object sender, EventArgs e)
        {
            Graphics g = Graphics.FromImage(strokeLayer);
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
                    // After the pop, sourceImage becomes a clone of the newest remaining snapshot,
                    // or a fresh copy of the selection when the history is now empty.
                    sourceImage = bitmapHistory[bitmapHistory.Count - 1].Clone() as Bitmap;
                }
                else
                {
                    sourceImage = (Bitmap)imageBox.GetResultBmp();
                }
                imageBox.Invalidate();
                return;
            }
            // With nothing left to undo, undo releases capture, calls imageBox.ClearDraw and hides
            // both panels.
            this.Capture = false;
            imageBox.ClearDraw();
            imageBox.IsDrawOperationDot = false;
            toolPanel.Visible = false;
            colorPanel.Visible = false;
        }
    }
}
