/*
 * Thin static wrappers take loosely typed object arguments, cast them to the GDI+, WinForms or
 * skin types they expect, and forward one call or property read each. Drawing code can then pass
 * graphics, paths, images, menus and controls around as object. The nested UpDownButtonWindow
 * subclasses the tab strip's native up-down scroller. It handles WM_PAINT itself, gathering cursor
 * and button state into UpDownButtonPaintEventArgs, and hands painting to the owning
 * SkinTabControl's OnPaintUpDownButton. BlankPaintControl is a control whose background and
 * foreground painting are both empty.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using CCWin.Win32;

namespace CCWin.SkinControl
{
    public partial class SkinTabControl : TabControl
    {
        /// <summary>
        /// Each wrapper casts its object argument directly. A wrong type throws
        /// InvalidCastException, while null passes the cast and then fails with
        /// NullReferenceException on the member access.
        /// </summary>
        internal static void FillGraphicsBackground(object graphics, Color color)
        {
            ((Graphics)graphics).Clear(color);
        }

        /// <summary>
        /// srcRect picks the region of the image to copy, measured in unit, and that region is
        /// scaled to fill destRect.
        /// </summary>
        internal static void DrawGraphicsImage(object graphics, object image, Rectangle destRect, Rectangle srcRect, GraphicsUnit unit)
        {
            ((Graphics)graphics).DrawImage((Image)image, destRect, srcRect, unit);
        }

        internal static void AddPathLine(object path, int x1, int y1, int x2, int y2)
        {
            ((GraphicsPath)path).AddLine(x1, y1, x2, y2);
        }

        /// <summary>
        /// GDI+ measures startAngle and sweepAngle in degrees, clockwise from the positive x axis,
        /// within the ellipse bounded by x, y, width and height.
        /// </summary>
        internal static void AddPathArc(object path, int x, int y, int width, int height, float startAngle, float sweepAngle)
        {
            ((GraphicsPath)path).AddArc(x, y, width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Closing the figure joins its last point back to its first, so later AddPathLine or
        /// AddPathArc calls start a new figure instead of extending this one.
        /// </summary>
        internal static void ClosePathFigure(object path)
        {
            ((GraphicsPath)path).CloseFigure();
        }

        internal static int MaxInt(int a, int b)
        {
            return Math.Max(a, b);
        }

        internal static void EndAnimatorUpdate(object animator, object control)
        {
            ((SkinAnimator)animator).EndUpdate((Control)control);
        }

        /// <summary>
        /// SystemColors values follow the current Windows colour scheme and are read on every call,
        /// so a theme change is picked up on the next paint.
        /// </summary>
        internal static Color GetControlColor()
        {
            return SystemColors.Control;
        }

        internal static Color GetControlDarkColor()
        {
            return SystemColors.ControlDark;
        }

        /// <summary>
        /// This reader and the next two unpack the flags that PaintUpDownButtons stores when it
        /// builds UpDownButtonPaintEventArgs.
        /// </summary>
        internal static bool IsButtonMouseOver(object e)
        {
            return ((UpDownButtonPaintEventArgs)e).MouseOver;
        }

        internal static bool IsButtonMousePressed(object e)
        {
            return ((UpDownButtonPaintEventArgs)e).MousePress;
        }

        internal static bool IsMouseInUpButton(object e)
        {
            return ((UpDownButtonPaintEventArgs)e).MouseInUpButton;
        }

        /// <summary>
        /// Only a SkinTabPage exposes IsSelectTab, so a plain TabPage passed here fails the cast.
        /// </summary>
        internal static bool IsSkinTabSelected(object page)
        {
            return ((SkinTabPage)page).IsSelectTab;
        }

        /// <summary>
        /// Returns the argument unchanged.
        /// </summary>
        internal static object AsObject(object page)
        {
            return page;
        }

        internal static void AddSizeChangedHandler(object control, EventHandler handler)
        {
            ((Control)control).SizeChanged += handler;
        }

        internal static void AddControlAddedHandler(object control, ControlEventHandler handler)
        {
            ((Control)control).ControlAdded += handler;
        }

        /// <summary>
        /// GC.Collect forces a blocking collection of all generations at the point of call.
        /// </summary>
        internal static void CollectGarbage()
        {
            GC.Collect();
        }

        /// <summary>
        /// DisposeComponent and DisposeHost both call IDisposable.Dispose, so the argument must
        /// implement that interface.
        /// </summary>
        internal static void DisposeComponent(object component)
        {
            ((IDisposable)component).Dispose();
        }

        internal static void DisposeHost(object host)
        {
            ((IDisposable)host).Dispose();
        }

        internal static void DisposeImage(object image)
        {
            ((Image)image).Dispose();
        }

        internal static bool IsNullObject(object obj)
        {
            return obj == null;
        }

        internal static Rectangle GetClientRectangle(object control)
        {
            return ((Control)control).ClientRectangle;
        }

        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        internal static int GetControlHeight(object control)
        {
            return ((Control)control).Height;
        }

        /// <summary>
        /// Reading Control.Handle creates the native window first if it does not exist yet.
        /// </summary>
        internal static IntPtr GetControlHandle(object control)
        {
            return ((Control)control).Handle;
        }

        internal static object GetString(int id)
        {
            return Localization.ResourceLookup.GetString(id);
        }

        internal static Size GetItemSize(object control)
        {
            return ((TabControl)control).ItemSize;
        }

        internal static int GetTabCount(object control)
        {
            return ((TabControl)control).TabCount;
        }

        internal static bool IsControlEnabled(object control)
        {
            return ((Control)control).Enabled;
        }

        internal static bool IsHandleNotEqual(IntPtr a, IntPtr b)
        {
            return a != b;
        }

        /// <summary>
        /// DesignMode is protected, and this wrapper can read it only because it is a member of
        /// SkinTabControl. It is true only while the control is sited in a designer.
        /// </summary>
        internal static bool IsInDesignMode(object control)
        {
            return ((SkinTabControl)control).DesignMode;
        }

        /// <summary>
        /// SetStyle changes take effect on the native window once UpdateStyles runs, so
        /// SetControlStyle calls are normally followed by this.
        /// </summary>
        internal static void RefreshControlStyles(object control)
        {
            ((SkinTabControl)control).UpdateStyles();
        }

        internal static void SetControlStyle(object control, ControlStyles styles, bool value)
        {
            ((SkinTabControl)control).SetStyle(styles, value);
        }

        internal static void SetInterpolationMode(object graphics, InterpolationMode mode)
        {
            ((Graphics)graphics).InterpolationMode = mode;
        }

        internal static void SetSmoothingMode(object graphics, SmoothingMode mode)
        {
            ((Graphics)graphics).SmoothingMode = mode;
        }

        internal static void SetMultiline(object control, bool value)
        {
            ((TabControl)control).Multiline = value;
        }

        internal static void FillRectangleWithBrush(object graphics, object brush, Rectangle rect)
        {
            SkinRendering.ToolStripPainting.SkinPainter.FillRectangleWithBrush(graphics, brush, rect);
        }

        internal static Rectangle GetDisplayRectangle2(object control)
        {
            return ((TabControl)control).DisplayRectangle;
        }

        internal static int GetControlWidthValue(object control)
        {
            return ((Control)control).Width;
        }

        /// <summary>
        /// Width and height come from the differences. For example, (10, 5, 30, 25) gives a
        /// rectangle at 10,5 that is 20 wide and 20 high.
        /// </summary>
        internal static Rectangle CreateRectangleFromLTRB(int left, int top, int right, int bottom)
        {
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        internal static void DrawImageRect(object graphics, Bitmap image, Rectangle destRect, Rectangle margins, int index, int count)
        {
            ImageDrawRect.DrawRect((Graphics)graphics, image, destRect, margins, index, count);
        }

        internal static void SetTextRenderingHint(object graphics, TextRenderingHint hint)
        {
            ((Graphics)graphics).TextRenderingHint = hint;
        }

        internal static Point ConvertPointToClient(object control, Point point)
        {
            return ((Control)control).PointToClient(point);
        }

        internal static Point ConvertPointToScreen(object control, Point point)
        {
            return ((Control)control).PointToScreen(point);
        }

        /// <summary>
        /// Control.MousePosition is in screen coordinates. ConvertPointToClient maps it into a
        /// control's client area.
        /// </summary>
        internal static Point GetMousePosition()
        {
            return Control.MousePosition;
        }

        internal static Rectangle ConvertRectangleToClient(object control, Rectangle rect)
        {
            return ((Control)control).RectangleToClient(rect);
        }

        /// <summary>
        /// mode decides how rect merges with the current clip, for example Replace or Intersect.
        /// ResetClipRegion returns to an unlimited clip.
        /// </summary>
        internal static void SetClipRegion(object graphics, Rectangle rect, CombineMode mode)
        {
            ((Graphics)graphics).SetClip(rect, mode);
        }

        internal static void ResetClipRegion(object graphics)
        {
            ((Graphics)graphics).ResetClip();
        }

        internal static void DrawImageInRect(object graphics, object image, Rectangle rect)
        {
            ((Graphics)graphics).DrawImage((Image)image, rect);
        }

        /// <summary>
        /// An index outside the collection throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object GetTabPageAt(object pages, int index)
        {
            return ((TabControl.TabPageCollection)pages)[index];
        }

        internal static Rectangle GetTabRectangle(object control, int index)
        {
            return ((TabControl)control).GetTabRect(index);
        }

        /// <summary>
        /// SelectedIndex is -1 when no tab is selected, so callers should not pass it straight to
        /// GetTabPageAt or GetTabRectangle.
        /// </summary>
        internal static int GetSelectedIndex(object control)
        {
            return ((TabControl)control).SelectedIndex;
        }

        internal static object GetContextMenuStrip(object control)
        {
            return ((Control)control).ContextMenuStrip;
        }

        /// <summary>
        /// Removing a handler that was never added does nothing. Calling this before
        /// AddClosedHandler therefore leaves exactly one subscription.
        /// </summary>
        internal static void RemoveClosedHandler(object menu, ToolStripDropDownClosedEventHandler handler)
        {
            ((ToolStripDropDown)menu).Closed -= handler;
        }

        internal static void AddClosedHandler(object menu, ToolStripDropDownClosedEventHandler handler)
        {
            ((ToolStripDropDown)menu).Closed += handler;
        }

        /// <summary>
        /// WorkingArea excludes the taskbar and docked toolbars, so it is smaller than or equal to
        /// the screen bounds.
        /// </summary>
        internal static Rectangle GetScreenWorkingArea(object screen)
        {
            return ((Screen)screen).WorkingArea;
        }

        internal static object GetPrimaryScreen()
        {
            return Screen.PrimaryScreen;
        }

        /// <summary>
        /// The point is in screen coordinates.
        /// </summary>
        internal static void ShowAtPoint(object menu, Point point)
        {
            ((ToolStripDropDown)menu).Show(point);
        }

        internal static int GetImageWidth(object image)
        {
            return SkinRendering.SkinRenderer.GetImageWidth(image);
        }

        /// <summary>
        /// TextRenderer draws with GDI, not GDI+. flags control alignment, wrapping and ellipsis
        /// inside rect.
        /// </summary>
        internal static void DrawTextWithFormat(object graphics, string text, Font font, Rectangle rect, Color color, TextFormatFlags flags)
        {
            TextRenderer.DrawText((Graphics)graphics, text, font, rect, color, flags);
        }

        internal static string GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        internal static Font GetControlFont(object control)
        {
            return ((Control)control).Font;
        }

        internal static RightToLeft GetRightToLeft(object control)
        {
            return ((Control)control).RightToLeft;
        }

        internal static void DrawLinePoints(object graphics, Pen pen, Point point1, Point point2)
        {
            ((Graphics)graphics).DrawLine(pen, point1, point2);
        }

        internal static void DisposeObject(object obj)
        {
            SkinRendering.SkinRenderer.DisposeObject(obj);
        }

        /// <summary>
        /// Invalidate only marks the rectangle as dirty; the repaint happens later when the control
        /// handles its paint message.
        /// </summary>
        internal static void InvalidateRegion(object control, Rectangle rect)
        {
            ((Control)control).Invalidate(rect);
        }

        internal static void DrawImageSection(object graphics, object image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit)
        {
            SkinRendering.SkinRenderer.DrawImageSection(graphics, image, destRect, srcX, srcY, srcWidth, srcHeight, unit, null);
        }

        internal static int GetImageHeight(object image)
        {
            return SkinRendering.SkinRenderer.GetImageHeight(image);
        }

        internal static void FillPolygonPoints(object graphics, object brush, object points)
        {
            SkinRendering.SkinRenderer.FillArrowPolygon(graphics, brush, points);
        }

        internal static void SetColorBlendPositions(object blend, object positions)
        {
            SkinRendering.ToolStripPainting.SkinPainter.SetColorBlendPositions(blend, positions);
        }

        internal static void SetColorBlendColors(object blend, object colors)
        {
            SkinRendering.ToolStripPainting.SkinPainter.SetColorBlendColors(blend, colors);
        }

        internal static void SetInterpolationColors(object brush, object blend)
        {
            SkinRendering.SkinRenderer.SetInterpolationColors(brush, blend);
        }

        internal static void DrawRectangleOutline(object graphics, object pen, Rectangle rect)
        {
            SkinRendering.SkinRenderer.DrawRectangleOutline(graphics, pen, rect);
        }

        internal static Color CreateColorFromArgb(int alpha, int red, int green, int blue)
        {
            return SkinRendering.SkinRenderer.MakeColor(alpha, red, green, blue);
        }

        internal static void FillGraphicsPath(object graphics, object brush, object path)
        {
            SkinRendering.SkinRenderer.FillGraphicsPath(graphics, brush, path);
        }

        internal static void DrawGraphicsPath(object graphics, object pen, object path)
        {
            SkinRendering.SkinRenderer.DrawGraphicsPath(graphics, pen, path);
        }

        internal static void DrawLinePointsF(object graphics, Pen pen, PointF[] points)
        {
            ((Graphics)graphics).DrawLines(pen, points);
        }

        internal static PointF[] GetPathPoints(object path)
        {
            return ((GraphicsPath)path).PathPoints;
        }

        internal static bool GetMultiline(object control)
        {
            return ((TabControl)control).Multiline;
        }

        internal static object GetImageList(object control)
        {
            return ((TabControl)control).ImageList;
        }

        internal static object GetImages(object imageList)
        {
            return ((ImageList)imageList).Images;
        }

        internal static object GetImageAt(object images, int index)
        {
            return ((ImageList.ImageCollection)images)[index];
        }

        internal static object GetImageByKey(object images, string key)
        {
            return ((ImageList.ImageCollection)images)[key];
        }

        /// <summary>
        /// ImageIndex is -1 and ImageKey is empty when the page has no image assigned.
        /// </summary>
        internal static int GetTabImageIndex(object page)
        {
            return ((TabPage)page).ImageIndex;
        }

        internal static string GetTabImageKey(object page)
        {
            return ((TabPage)page).ImageKey;
        }

        internal static object GetTabItemImage(object page)
        {
            return ((SkinTabPage)page).TabItemImage;
        }

        /// <summary>
        /// The returned Graphics draws into the image and is owned by the caller, who must dispose
        /// it. Graphics.FromImage throws for images with an indexed pixel format.
        /// </summary>
        internal static object CreateGraphicsFromImage(object image)
        {
            return Graphics.FromImage((Image)image);
        }

        private partial class BlankPaintControl : Control
        {
            /// <summary>
            /// The control does nothing when painting, so whatever lies underneath stays visible
            /// unless it is drawn over.
            /// </summary>
            public BlankPaintControl()
            {
                InitializeBase(this);
            }

            /// <summary>
            /// Left empty so the background is not erased before painting, which avoids a flash of
            /// the default back colour.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }

            /// <summary>
            /// Left empty so the control draws no content of its own.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
            }
        }

        private partial class UpDownButtonWindow : NativeWindow, IDisposable
        {
            /// <summary>
            /// The tab control that receives the paint callback. Dispose sets it to null.
            /// </summary>
            private SkinTabControl owner;
            /// <summary>
            /// Guards against re-entry. A WM_PAINT that arrives while a paint is running goes to
            /// the default handler.
            /// </summary>
            private bool isPainting;

            /// <summary>
            /// The constructor needs a constructed owner, because it reads the up-down handle from
            /// it.
            /// </summary>
            public UpDownButtonWindow(SkinTabControl owner)
            {
                InitializeBase(this);
                this.owner = owner;
                // AssignHandle subclasses the existing native window, so WndProc below sees its
                // messages. It does not create a new window.
                base.AssignHandle(owner.GetUpDownHandle());
            }

            /// <summary>
            /// Reads the physical primary button. With swapped buttons the user's main click comes
            /// from the right button, so the right button's key state is checked.
            /// </summary>
            private bool IsLeftButtonDown()
            {
                if (SystemInformation.MouseButtonsSwapped)
                {
                    // GetKeyState sets the high bit of its short result while the key is down,
                    // which makes the value negative.
                    return NativeMethods.GetKeyState(2) < 0;
                }
                return NativeMethods.GetKeyState(1) < 0;
            }

            /// <summary>
            /// Combines the client rectangle, the cursor position and the button state into one
            /// event args object, then lets the owner draw through a Graphics bound to this window.
            /// </summary>
            private void PaintUpDownButtons()
            {
                bool mouseOver = false;
                bool mousePress = this.IsLeftButtonDown();
                bool mouseInUpButton = false;
                CCWin.Win32.Struct.RECT lpRect = new CCWin.Win32.Struct.RECT();
                // The client rectangle becomes clipRect, the area handed to the owner for drawing.
                NativeMethods.GetClientRect(base.Handle, ref lpRect);
                Rectangle clipRect = Rectangle.FromLTRB(lpRect.Top, lpRect.Left, lpRect.Right, lpRect.Bottom);
                CCWin.Win32.NativeMethods.Point point = new CCWin.Win32.NativeMethods.Point();
                // GetCursorPos returns screen coordinates, so the hit test uses the window
                // rectangle, which is also in screen coordinates.
                NativeMethods.GetCursorPos(ref point);
                NativeMethods.GetWindowRect(base.Handle, ref lpRect);
                // The same lpRect is now reused for the window rectangle, after clipRect has
                // already been taken from the client values.
                mouseOver = NativeMethods.PtInRect(ref lpRect, point);
                // Shifts the cursor into window-relative coordinates so it can be compared with
                // the client width.
                point.x -= lpRect.Left;
                point.y -= lpRect.Top;
                // The left half counts as the up button. For example, with a client width of 32
                // and the cursor 10 pixels from the window's left edge, 10 < 16 gives true.
                mouseInUpButton = point.x < (clipRect.Width / 2);
                // The Graphics is disposed at the end of the using block, so the owner must not
                // keep it after OnPaintUpDownButton returns.
                using (Graphics graphics = Graphics.FromHwnd(base.Handle))
                {
                    UpDownButtonPaintEventArgs args = new UpDownButtonPaintEventArgs(graphics, clipRect, mouseOver, mousePress, mouseInUpButton);
                    this.owner.OnPaintUpDownButton(args);
                }
            }

            protected override void WndProc(ref Message m)
            {
                // Message 15 is WM_PAINT. All other messages go to the default window procedure
                // unchanged.
                if (m.Msg == 15)
                {
                    if (!this.isPainting)
                    {
                        CCWin.Win32.Struct.PAINTSTRUCT ps = new CCWin.Win32.Struct.PAINTSTRUCT();
                        this.isPainting = true;
                        // BeginPaint and EndPaint are paired around the custom drawing to validate
                        // the update region. Without them Windows would keep posting WM_PAINT.
                        NativeMethods.BeginPaint(m.HWnd, ref ps);
                        this.PaintUpDownButtons();
                        NativeMethods.EndPaint(m.HWnd, ref ps);
                        this.isPainting = false;
                        // Marks the message as handled, so the default painting of the up-down
                        // control does not run on top of the owner's drawing.
                        m.Result = Result.TRUE;
                    }
                    else
                    {
                        base.WndProc(ref m);
                    }
                }
                else
                {
                    base.WndProc(ref m);
                }
            }

            /// <summary>
            /// Drops the owner reference and detaches from the native window through ReleaseHandle.
            /// The up-down window itself is not destroyed, and later messages no longer reach
            /// WndProc.
            /// </summary>
            public void Dispose()
            {
                this.owner = null;
                base.ReleaseHandle();
            }
        }

        /// <summary>
        /// Four placements for a tab page image, one for each side of the tab item.
        /// </summary>
        public enum ePageImagePosition
        {
            Left,
            Right,
            Top,
            Bottom
        }
    }
}
