/*
 * Handles close, cancel, paint and color events for the capture form, and supplies static helpers
 * that each read, set or call one member of a WinForms, GDI+ or capture-control object passed in
 * as a plain object. Both closing handlers call UnloadMouseHook and then ReleaseLayers, in that
 * order. The cancel paths set DialogResult to Cancel and then call Close. Helpers that take object
 * arguments cast them directly, so a wrong type throws InvalidCastException and a null argument
 * throws NullReferenceException when the member is used.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace CCWin.SkinControl
{
    /// <summary>
    /// 截图窗体
    /// </summary>
    public partial class FrmCapture : Form
    {
        #region Event

        /// <summary>
        /// Does the same two calls, in the same order, as OnFormClosingUnhook below, so either one
        /// can be attached to FormClosing.
        /// </summary>
        private void OnFormClosingReleaseHook(object sender, FormClosingEventArgs e)
        {
            UnloadMouseHook(mouseHook);
            ReleaseLayers();
        }

        /// <summary>
        /// Restores the arrow cursor on a click, exactly as OnImageClickResetCursor does.
        /// </summary>
        private void OnImageClickSetDefaultCursor(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void OnFormClosingUnhook(object sender, FormClosingEventArgs e)
        {
            UnloadMouseHook(mouseHook);
            ReleaseLayers();
        }

        private void OnImageClickResetCursor(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Width - 1 and Height - 1 keep the border inside the panel. A one-pixel GDI+ rectangle
        /// covers width + 1 pixels, so a 200-wide panel is outlined over x 0..199 rather than
        /// 0..200, where the last column would be clipped.
        /// </summary>
        private void PaintToolPanelBorder(object sender, PaintEventArgs e)
        {
            DrawRectangleOnGraphics(e.Graphics, GetSteelBluePen(), 0, 0, toolPanel.Width - 1, toolPanel.Height - 1);
        }

        /// <summary>
        /// Same inset border as the tool panel, sized from colorPanel.
        /// </summary>
        private void PaintColorPanelBorder(object sender, PaintEventArgs e)
        {
            DrawRectangleOnGraphics(e.Graphics, GetSteelBluePen(), 0, 0, colorPanel.Width - 1, colorPanel.Height - 1);
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // DialogResult is set before Close, so whoever showed the form reads Cancel as its
            // result.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnColorChangedUpdateText(object sender, ColorChangedEventArgs e)
        {
            // The text input's fore color follows the picker, so text typed after a color change
            // shows in the new color.
            textInputBox.ForeColor = ReadChangedColor(e);
        }

        private void DisableForm()
        {
            this.Enabled = false;
        }

        /// <summary>
        /// 画笔取消事件
        /// </summary>
        private void OnCancelAction()
        {
            // Gives the same result as OnCancelButtonClick, but takes no sender or event
            // arguments, so other code can call it directly.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Form-level setters like this one change the property immediately, with no validation of
        /// their own.
        /// </summary>
        internal static void SetFormBorderStyle(object form, FormBorderStyle style)
        {
            ((Form)form).FormBorderStyle = style;
        }

        internal static void SetFormLocation(object form, Point location)
        {
            ((Form)form).Location = location;
        }

        internal static object GetPrimaryScreen()
        {
            return Screen.PrimaryScreen;
        }

        /// <summary>
        /// Bounds is the whole screen area, including any taskbar, in virtual-screen coordinates.
        /// </summary>
        internal static Rectangle GetScreenBounds(object screen)
        {
            return ((Screen)screen).Bounds;
        }

        internal static void SetFormSize(object form, Size size)
        {
            ((Form)form).Size = size;
        }

        internal static void SetFormTopMost(object form, bool value)
        {
            ((Form)form).TopMost = value;
        }

        internal static void SetFormShowInTaskbar(object form, bool value)
        {
            ((Form)form).ShowInTaskbar = value;
        }

        /// <summary>
        /// The handler must already be a FormClosingEventHandler. A different delegate type with
        /// the same signature still fails the cast, because delegate types do not convert to each
        /// other.
        /// </summary>
        internal static void AddFormClosingHandler(object form, object handler)
        {
            ((Form)form).FormClosing += (FormClosingEventHandler)handler;
        }

        /// <summary>
        /// Same delegate-type rule as AddFormClosingHandler: only an EventHandler instance is
        /// accepted.
        /// </summary>
        internal static void AddControlMouseLeaveHandler(object control, object handler)
        {
            ((Control)control).MouseLeave += (EventHandler)handler;
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        internal static void DisposeImage(object image)
        {
            ((Image)image).Dispose();
        }

        internal static void ClearBitmapList(object list)
        {
            ((List<Bitmap>)list).Clear();
        }

        internal static void ReleaseImageResources(object box)
        {
            ((ImageProcessBox)box).DeleResource();
        }

        /// <summary>
        /// Forces a blocking collection of all generations on the calling thread.
        /// </summary>
        internal static void CollectGarbage()
        {
            GC.Collect();
        }

        internal static bool GetShowInfo(object box)
        {
            return ((ImageProcessBox)box).IsShowInfo;
        }

        internal static void SetShowInfo(object box, bool value)
        {
            ((ImageProcessBox)box).IsShowInfo = value;
        }

        internal static Color GetDotColor(object box)
        {
            return ((ImageProcessBox)box).DotColor;
        }

        internal static void SetDotColor(object box, Color value)
        {
            ((ImageProcessBox)box).DotColor = value;
        }

        internal static Color GetLineColor(object box)
        {
            return ((ImageProcessBox)box).LineColor;
        }

        internal static void SetLineColor(object box, Color value)
        {
            ((ImageProcessBox)box).LineColor = value;
        }

        internal static void SetControlVisible(object control, bool value)
        {
            ((Control)control).Visible = value;
        }

        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        internal static void SetControlBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        /// <summary>
        /// Bottom equals Top + Height, in the parent's client coordinates; GetControlRight likewise
        /// returns Left + Width.
        /// </summary>
        internal static int GetControlBottom(object control)
        {
            return ((Control)control).Bottom;
        }

        internal static void SetControlHeight(object control, int height)
        {
            ((Control)control).Height = height;
        }

        internal static int GetControlRight(object control)
        {
            return ((Control)control).Right;
        }

        internal static void SetControlWidth(object control, int width)
        {
            ((Control)control).Width = width;
        }

        internal static int GetControlHeight(object control)
        {
            return ((Control)control).Height;
        }

        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        internal static void AddControlPaintHandler(object control, object handler)
        {
            ((Control)control).Paint += (PaintEventHandler)handler;
        }

        internal static void AddControlClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        internal static void SetTextBoxBorderStyle(object textBox, BorderStyle style)
        {
            ((TextBoxBase)textBox).BorderStyle = style;
        }

        internal static Color GetRedColor()
        {
            return Color.Red;
        }

        internal static void SetControlForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }

        internal static void AddColorBoxChangedHandler(object colorBox, object handler)
        {
            ((ColorBox)colorBox).ColorChanged += (ColorBox.ColorChangedHandler)handler;
        }

        internal static object GetScreenshot(bool first, bool second)
        {
            // first becomes drawCursor and second becomes vignette. So (true, false) draws the
            // pointer onto the screen before copying it and skips the darkened overlay.
            return ComposeScreenshot(first, second);
        }

        internal static void SetBaseImage(object box, object image)
        {
            ((ImageProcessBox)box).BaseImage = (Image)image;
        }

        internal static bool InstallMouseHook(object hook)
        {
            return ((MouseHook)hook).SetHook();
        }

        internal static void AddMouseHookEventHandler(object hook, object handler)
        {
            ((MouseHook)hook).MHookEvent += (MouseHook.MHookEventHandler)handler;
        }

        internal static void SetIsDrawOperationDot(object box, bool value)
        {
            ((ImageProcessBox)box).IsDrawOperationDot = value;
        }

        internal static object BeginInvokeOnControl(object control, object method)
        {
            // Queues the delegate onto the control's UI thread and returns an IAsyncResult at
            // once. It throws InvalidOperationException if the control's window handle has not
            // been created yet.
            return ((Control)control).BeginInvoke((Delegate)method);
        }

        /// <summary>
        /// With these imports Timer is System.Windows.Forms.Timer, whose Interval must be at least
        /// 1; a smaller value throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void SetTimerInterval(object timer, int interval)
        {
            ((Timer)timer).Interval = interval;
        }

        internal static void SetTimerEnabled(object timer, bool value)
        {
            ((Timer)timer).Enabled = value;
        }

        internal static bool GetControlEnabled(object control)
        {
            return ((Control)control).Enabled;
        }

        internal static Point GetMousePosition()
        {
            // The position is in screen coordinates, not relative to any control.
            return Control.MousePosition;
        }

        internal static void SetInfoPointAt(object box, int x, int y)
        {
            ((ImageProcessBox)box).SetInfoPoint(x, y);
        }

        internal static ButtonStatus GetMouseButton(object args)
        {
            return ((MHookEventArgs)args).ButtonStatus;
        }

        internal static void SetControlEnabled(object control, bool value)
        {
            ((Control)control).Enabled = value;
        }

        internal static bool IsImageDrawn(object box)
        {
            return ((ImageProcessBox)box).IsDrawed;
        }

        internal static bool GetToolButtonSelected(object button)
        {
            return ((ToolButton)button).IsSelected;
        }

        internal static object GetControlCursor(object control)
        {
            return ((Control)control).Cursor;
        }

        internal static object GetSizeAllCursor()
        {
            return Cursors.SizeAll;
        }

        internal static bool CursorNotEquals(object first, object second)
        {
            // Both values are cast to Cursor before comparing, so Cursor's own == operator is used
            // instead of plain object reference comparison; CursorEquals below works the same way.
            return (Cursor)first != (Cursor)second;
        }

        internal static object GetDefaultCursor()
        {
            return Cursors.Default;
        }

        internal static MouseButtons GetMouseButtons(object args)
        {
            return ((MouseEventArgs)args).Button;
        }

        internal static Rectangle GetSelectedRectangle(object box)
        {
            return ((ImageProcessBox)box).SelectedRectangle;
        }

        internal static Point GetMouseLocation(object args)
        {
            return ((MouseEventArgs)args).Location;
        }

        internal static void SetControlLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        internal static bool FocusControl(object control)
        {
            return ((Control)control).Focus();
        }

        internal static void SetCursorClip(Rectangle clip)
        {
            // The rectangle is in screen coordinates and confines the pointer system-wide until
            // Clip is set again.
            Cursor.Clip = clip;
        }

        internal static object GetCrossCursor()
        {
            return Cursors.Cross;
        }

        internal static void SetControlCursor(object control, object cursor)
        {
            ((Control)control).Cursor = (Cursor)cursor;
        }

        internal static bool IsStartDrawing(object box)
        {
            return ((ImageProcessBox)box).IsStartDraw;
        }

        internal static bool GetControlVisible(object control)
        {
            return ((Control)control).Visible;
        }

        internal static object CreateGraphicsFromImage(object image)
        {
            // The caller owns the returned Graphics and must dispose it. Graphics.FromImage throws
            // for images with an indexed pixel format.
            return Graphics.FromImage((Image)image);
        }

        internal static Color GetSelectedColor(object colorBox)
        {
            return ((ColorBox)colorBox).SelectedColor;
        }

        internal static void SetGraphicsSmoothingMode(object graphics, SmoothingMode mode)
        {
            ((Graphics)graphics).SmoothingMode = mode;
        }

        internal static int GetMouseX(object args)
        {
            return ((MouseEventArgs)args).X;
        }

        internal static int GetMouseY(object args)
        {
            return ((MouseEventArgs)args).Y;
        }

        internal static Color GetTransparentColor()
        {
            return Color.Transparent;
        }

        internal static void ClearGraphics(object graphics, Color color)
        {
            ((Graphics)graphics).Clear(color);
        }

        internal static int AbsoluteValue(int value)
        {
            // Math.Abs(int.MinValue) throws OverflowException, because +2147483648 does not fit in
            // an int.
            return Math.Abs(value);
        }

        internal static void DrawRectangleOnGraphics(object graphics, object pen, int x, int y, int width, int height)
        {
            ((Graphics)graphics).DrawRectangle((Pen)pen, x, y, width, height);
        }

        internal static void InvalidateControl(object control)
        {
            ((Control)control).Invalidate();
        }

        internal static object GetRedPen()
        {
            // Pens.Red is a shared system pen. Changing CustomEndCap or LineJoin on it, or
            // disposing it, throws ArgumentException, so SetPenCustomEndCap, SetPenLineJoin and
            // DisposePen need a pen made with new Pen.
            return Pens.Red;
        }

        internal static void DrawLineOnGraphics(object graphics, object pen, int x1, int y1, int x2, int y2)
        {
            ((Graphics)graphics).DrawLine((Pen)pen, x1, y1, x2, y2);
        }

        internal static void DrawEllipseOnGraphics(object graphics, object pen, int x, int y, int width, int height)
        {
            ((Graphics)graphics).DrawEllipse((Pen)pen, x, y, width, height);
        }

        internal static void SetPenCustomEndCap(object pen, object cap)
        {
            ((Pen)pen).CustomEndCap = (CustomLineCap)cap;
        }

        internal static Size PointToSize(Point point)
        {
            // Together with SubtractSizes and SizeToPoint this shifts a point by a size: (100,
            // 100) minus (5, 5) gives (95, 95). DrawCurToScreen uses the same arithmetic to place
            // the cursor by its hot spot.
            return (Size)point;
        }

        internal static Size SubtractSizes(Size first, Size second)
        {
            return first - second;
        }

        internal static Point SizeToPoint(Size size)
        {
            return (Point)size;
        }

        internal static void DrawLineBetweenPoints(object graphics, object pen, Point start, Point end)
        {
            ((Graphics)graphics).DrawLine((Pen)pen, start, end);
        }

        internal static void SetPenLineJoin(object pen, LineJoin lineJoin)
        {
            ((Pen)pen).LineJoin = lineJoin;
        }

        internal static void DisposePen(object pen)
        {
            ((Pen)pen).Dispose();
        }

        internal static void DisposeObject(object value)
        {
            ((IDisposable)value).Dispose();
        }

        internal static bool IsControlDisposed(object control)
        {
            return ((Control)control).IsDisposed;
        }

        internal static void ClearImageDraw(object box)
        {
            ((ImageProcessBox)box).ClearDraw();
        }

        internal static object GetResultBitmap(object box)
        {
            return ((ImageProcessBox)box).GetResultBmp();
        }

        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }

        internal static int GetImageHeight(object image)
        {
            return ((Image)image).Height;
        }

        internal static bool CursorEquals(object first, object second)
        {
            return (Cursor)first == (Cursor)second;
        }

        internal static bool PointNotEquals(Point first, Point second)
        {
            return first != second;
        }

        internal static bool PointEquals(Point first, Point second)
        {
            return first == second;
        }

        internal static object GetPaintGraphics(object args)
        {
            // This Graphics belongs to the paint event and is only valid inside that handler, so
            // it must not be kept or disposed.
            return ((PaintEventArgs)args).Graphics;
        }

        #endregion
    }
}
