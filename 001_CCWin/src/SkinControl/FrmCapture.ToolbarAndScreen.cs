/*
 * Implements the capture form's output actions, its screen grab and its toolbar placement. Save,
 * copy, double-click and pin all work from sourceImage, into which CaptureFrame merges strokeLayer
 * and keeps a copy in bitmapHistory. ComposeScreenshot copies the primary screen, can draw the
 * cursor onto the screen first, and can add a darkened vignette overlay. LocateCaptureWindow walks
 * down the child windows under the pointer and hands the innermost window's rectangle to imageBox.
 * LayoutToolbar places toolPanel and colorPanel around imageBox's bounds inside the form.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        private void SaveImageClick(object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "PNG格式|*.png|Jpeg|*.jpg";
            // FilterIndex is 1-based, so 2 preselects the Jpeg entry; the switch below uses the
            // same numbering.
            fileDialog.FilterIndex = 2;
            fileDialog.FileName = BuildTimestampName();
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                switch (fileDialog.FilterIndex)
                {
                    case 1:
                        // For PNG the image is first cloned into 24-bit RGB, which drops any alpha
                        // channel before encoding.
                        using (Bitmap clone = sourceImage.Clone(new Rectangle(0, 0, sourceImage.Width, sourceImage.Height), PixelFormat.Format24bppRgb))
                        using (Stream stream = fileDialog.OpenFile())
                        {
                            clone.Save(stream, ImageFormat.Png);
                        }
                        DialogResult = DialogResult.OK;
                        Close();
                        break;
                    case 2:
                        using (Stream stream = fileDialog.OpenFile())
                        {
                            sourceImage.Save(stream, ImageFormat.Jpeg);
                        }
                        DialogResult = DialogResult.OK;
                        Close();
                        break;
                }
            }
        }

        private void CopyImageClick(object sender, EventArgs e)
        {
            if (sourceImage != null)
            {
                // The clipboard gets a clone, not sourceImage itself. When captureTextBox is set,
                // Paste then inserts the clipboard content into it. The form closes with OK even
                // when sourceImage is null.
                Clipboard.SetImage((Bitmap)sourceImage.Clone());
                if (captureTextBox != null)
                    captureTextBox.Paste();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void PinImageClick(object sender, EventArgs e)
        {
            // FrmOut receives its own copy and disposes it with the window. The reported result is
            // Cancel even though the image stays on screen.
            new FrmOut(sourceImage.Clone() as Bitmap).Show();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnImageDoubleClick(object sender, EventArgs e)
        {
            if (sourceImage != null)
            {
                Clipboard.SetImage((Bitmap)sourceImage.Clone());
                if (captureTextBox != null)
                    captureTextBox.Paste();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            // Returns early while the form is disposing, so imageBox is not updated then.
            if (Disposing) return;
            Point p = Control.MousePosition;
            imageBox.SetInfoPoint(p.X, p.Y);
        }

        /// <summary>
        /// 显示鼠标下的控件窗口
        /// </summary>
        private void LocateCaptureWindow()
        {
            // These are the Win32 CWP_SKIPINVISIBLE and CWP_SKIPDISABLED flags for
            // ChildWindowFromPointEx.
            const uint skipInvisible = 0x0001;
            const uint skipDisabled = 0x0002;
            NativeMethods.Point p = new NativeMethods.Point();
            p.x = Control.MousePosition.X;
            p.y = Control.MousePosition.Y;
            IntPtr deskhwnd = NativeMethods.GetDesktopWindow();
            // The top level skips both hidden and disabled windows. Deeper levels pass only
            // skipInvisible, so disabled child controls can still be picked.
            IntPtr handle = NativeMethods.ChildWindowFromPointEx(deskhwnd, p, skipInvisible | skipDisabled);
            while (handle != IntPtr.Zero)
            {
                p.x = Control.MousePosition.X;
                p.y = Control.MousePosition.Y;
                // ChildWindowFromPointEx expects the point in the parent's client coordinates, so
                // the screen position is converted again at each level.
                NativeMethods.ScreenToClient(handle, ref p);
                IntPtr temp = NativeMethods.ChildWindowFromPointEx(handle, p, skipInvisible);
                // A zero or unchanged handle means no deeper child holds the point, so handle is
                // the innermost window and its screen rectangle becomes the selection.
                if (temp == IntPtr.Zero || temp == handle)
                {
                    RECT rect = new RECT();
                    NativeMethods.GetWindowRect(handle, ref rect);
                    // RECT stores edges, not a size. Left 100 and Right 400 give a width of 300.
                    imageBox.SetLocation(new Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom
                        - rect.Top));
                    return;
                }
                handle = temp;
            }
        }

        /// <summary>
        /// 绘制屏幕背景图
        /// </summary>
        /// <returns></returns>
        private static Bitmap ComposeScreenshot(bool drawCursor, bool vignette)
        {
            Rectangle rc = Screen.PrimaryScreen.Bounds;
            Bitmap bitmap = new Bitmap(rc.Width, rc.Height);
            // Painting the cursor onto the live screen first lets CopyFromScreen capture it with
            // everything else.
            if (drawCursor)
                DrawCurToScreen();
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.CopyFromScreen(0, 0, 0, 0, bitmap.Size);

                if (!vignette)
                {
                    // Returning inside the using block still disposes g.
                    return bitmap;
                }
                using (Image image = Properties.Resources.vignette)
                {
                    if (image != null)
                    {
                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, 0, 0, 0)))
                        {
                            // Alpha 150 out of 255 darkens the whole shot before the vignette
                            // picture is centered on it.
                            g.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                            // Subtraction binds tighter than >>, so each offset is (outer - inner)
                            // / 2. A 1920-wide screen and a 400-wide image give x = 760.
                            g.DrawImage(image, bitmap.Width - image.Width >> 1, bitmap.Height - image.Height >> 1, image.Width, image.Height);
                        }
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// 绘制鼠标到屏幕
        /// </summary>
        public static Rectangle DrawCurToScreen()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                NativeMethods.PCURSORINFO pci;
                // GetCursorInfo needs cbSize set to the structure size before the call.
                pci.cbSize = Marshal.SizeOf(typeof(NativeMethods.PCURSORINFO));
                NativeMethods.GetCursorInfo(out pci);
                if (pci.hCursor != IntPtr.Zero)
                {
                    Cursor cur = new Cursor(pci.hCursor);
                    // A pointer at (300, 200) with hot spot (10, 10) is drawn from (290, 190), so
                    // the hot spot lands exactly on the pointer position.
                    Point pt = (Point)((Size)Cursor.Position - (Size)cur.HotSpot);
                    Rectangle rect = new Rectangle(pt, cur.Size);
                    g.CopyFromScreen(0, 0, 0, 0, Screen.PrimaryScreen.Bounds.Size);
                    cur.Draw(g, rect);
                    // Returns the area where the cursor was painted, or Rectangle.Empty when there
                    // is no cursor handle.
                    return rect;
                }
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// 显示工具栏
        /// </summary>
        private void LayoutToolbar()
        {
            // The font height serves as an extra gap when the toolbar has to move above or inside
            // the selection.
            int space = imageBox.Font.Height;
            Rectangle rect = imageBox.Bounds;
            int left = rect.Left;
            int top = imageBox.Bounds.Bottom + 5;
            // Example: form Height 1080, toolbar 30 high, color panel hidden. A selection bottom
            // of 1000 gives top 1005, and 1035 < 1080, so the toolbar stays below. A bottom of
            // 1060 gives 1095 ≥ 1080, so it moves above.
            int colorHeight = colorPanel.Visible ? colorPanel.Height + 2 : 0;
            //下方空白位置不够
            if (top + toolPanel.Height + colorHeight >= Height)
                top = imageBox.Bounds.Top - toolPanel.Height - 10 - space;
            //上方空白位置也不够
            if (top - colorHeight <= 0)
            {
                // With no room above either, the toolbar goes inside the selection near its top
                // edge. It is pushed down by 10 + space when the selection starts closer than 5 +
                // space to the form's top.
                if (imageBox.Bounds.Top - 5 - space < 0)
                    top = imageBox.Bounds.Top + 10 + space;
                else
                    top = imageBox.Bounds.Top + 5;
            }
            // Keeps the toolbar's right edge 5 pixels inside the form.
            if (left + toolPanel.Width >= Width)
                left = Width - toolPanel.Width - 5;
            toolPanel.Left = left;
            colorPanel.Left = left;
            toolPanel.Top = top;
            // When the toolbar ends up above the selection's top, the color panel is stacked above
            // it; otherwise it sits 2 pixels below the toolbar.
            colorPanel.Top = imageBox.Bounds.Top > top ? top - colorHeight : toolPanel.Bottom + 2;
        }

        #region 工具栏辅助类
        /// <summary>
        /// 工具是否被选中
        /// </summary>
        /// <returns></returns>
        private bool AnyButtonChecked()
        {
            // Five drawing tools count: rectangle, ellipse, arrow, pen and text.
            if (rectangleButton.IsSelected)
                return true;
            if (ellipseButton.IsSelected)
                return true;
            if (arrowButton.IsSelected)
                return true;
            if (penButton.IsSelected)
                return true;
            return textButton.IsSelected;
        }

        /// <summary>
        /// 取消所有工具的选中状态
        /// </summary>
        private void ResetButtonStates()
        {
            // One chained assignment clears all five tool buttons.
            rectangleButton.IsSelected = ellipseButton.IsSelected = arrowButton.IsSelected = penButton.IsSelected = textButton.IsSelected = false;
        }
        #endregion

        /// <summary>
        /// 将底图绘制到截图并加入历史记录
        /// </summary>
        private void CaptureFrame()
        {
            if (IsDisposed) return;
            using (Graphics g = Graphics.FromImage(sourceImage))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                // strokeLayer is merged into sourceImage for good. The history gets a separate
                // clone, so later drawing does not change entries already stored.
                g.DrawImage(strokeLayer, 0, 0);
            }
            bitmapHistory.Add(sourceImage.Clone() as Bitmap);
        }

        /// <summary>
        /// 当前时间文本
        /// </summary>
        private string BuildTimestampName()
        {
            // The pattern gives an 8-digit date, a space and a 24-hour 6-digit time, with no
            // characters that are invalid in file names.
            return DateTime.Now.ToString("yyyyMMdd HHmmss");
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components of this form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
