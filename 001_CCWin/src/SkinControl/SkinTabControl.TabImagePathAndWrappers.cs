/*
 * Draws a tab's icon, builds the rounded outline of a tab, shifts colour channels, and supplies
 * small static wrappers around WinForms, drawing, delegate and animator members. DrawTabImage
 * looks for an image in a fixed order: the SkinTabPage's own image, then the control's ImageList
 * by index, then by key. When IcoStateSwitch is on, it cuts one frame out of a three-frame strip,
 * draws the chosen image and disposes any image it made itself. CreateTabPath shapes its outline
 * from the control's Alignment and the cornerRadius field. Most wrappers take object and cast it,
 * so passing the wrong type throws InvalidCastException at the cast.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class SkinTabControl : TabControl
    {
        /// <summary>
        /// Runs once, before the type is first used, so PaintUpDownButtonEventKey holds one object
        /// whose reference identity stays the same for the whole process.
        /// </summary>
        static SkinTabControl()
        {
            PaintUpDownButtonEventKey = new object();
        }

        /// <summary>
        /// Draws nothing and returns early when no image is found. The page's own image is never
        /// disposed here. Any image obtained from the ImageList or cut as a frame is disposed after
        /// drawing.
        /// </summary>
        private void DrawTabImage(Graphics g, TabPage page, Rectangle rect, bool isSelected, bool isHover)
        {
            Image image = null;
            if (page is SkinTabPage)
            {
                SkinTabPage skinTabPage = (SkinTabPage)page;
                if (GetTabItemImage(skinTabPage) != null)
                {
                    image = (Image)GetTabItemImage(skinTabPage);
                }
            }
            // Remembers the page's own image so that later disposal can tell it apart from images
            // created in this method.
            Image itemImage = image;
            if (image == null)
            {
                // An index other than -1 takes precedence. If an index is set but the ImageList is
                // null, the key is not tried either.
                if (GetTabImageIndex(page) != -1)
                {
                    if (GetImageList(this) != null)
                    {
                        image = (Image)GetImageAt(GetImages(GetImageList(this)), GetTabImageIndex(page));
                    }
                }
                else if (GetTabImageKey(page) != null && GetImageList(this) != null)
                {
                    image = (Image)GetImageByKey(GetImages(GetImageList(this)), GetTabImageKey(page));
                }
            }
            if (image == null)
            {
                return;
            }
            // Treats the image as a horizontal strip of three equal frames: normal, hover and
            // selected, from left to right. Example: a 48x16 strip gives frameWidth 16, and the
            // selected frame is copied from x 32 to 48. Integer division drops any remainder, so a
            // 50-pixel-wide strip still gives 16 and its last 2 pixels are never used.
            if (IcoStateSwitch)
            {
                Bitmap bitmap = new Bitmap(image);
                int frameWidth = GetImageWidth(bitmap) / 3;
                int frameHeight = GetImageHeight(bitmap);
                Bitmap frame = new Bitmap(frameWidth, frameHeight);
                using (Graphics graphics = (Graphics)CreateGraphicsFromImage(frame))
                {
                    // Clears the new frame to transparent so that the icon's alpha is kept where
                    // the strip is see-through.
                    FillGraphicsBackground(graphics, TransparentColor());
                    // Selected is checked before hover, so a tab that is both shows the third
                    // frame.
                    if (isSelected)
                    {
                        DrawGraphicsImage(graphics, bitmap, new Rectangle(0, 0, frameWidth, frameHeight), new Rectangle(2 * frameWidth, 0, frameWidth, frameHeight), GraphicsUnit.Pixel);
                    }
                    else if (isHover)
                    {
                        DrawGraphicsImage(graphics, bitmap, new Rectangle(0, 0, frameWidth, frameHeight), new Rectangle(frameWidth, 0, frameWidth, frameHeight), GraphicsUnit.Pixel);
                    }
                    else
                    {
                        DrawGraphicsImage(graphics, bitmap, new Rectangle(0, 0, frameWidth, frameHeight), new Rectangle(0, 0, frameWidth, frameHeight), GraphicsUnit.Pixel);
                    }
                }
                // The working copy is always disposed. The source image is disposed only if it did
                // not come from the page, and the frame then takes its place for drawing and for
                // the disposal check below.
                DisposeObject(bitmap);
                if (image != itemImage)
                {
                    DisposeObject(image);
                }
                image = frame;
            }
            DrawImageInRect(g, image, rect);
            if (image != itemImage)
            {
                DisposeObject(image);
            }
            // Forces a garbage collection after each icon at run time, but not while the designer
            // is showing the control.
            if (!IsInDesignMode(this))
            {
                CollectGarbage();
            }
        }

        /// <summary>
        /// Builds three sides of a tab, with the two corners rounded on the side away from the
        /// page. The side that faces the page is left open until CloseFigure joins it with a
        /// straight line. The rect is a copy of the struct, so narrowing it by one pixel on each
        /// side does not change the caller's rectangle. Example for Top with rect (10,0,80,24) and
        /// cornerRadius 8: X becomes 11 and Right 89. The path runs from (11,24) up to (11,4),
        /// through arcs in the boxes (11,0,8,8) and (81,0,8,8), then down from (89,4) to (89,24).
        /// </summary>
        private GraphicsPath CreateTabPath(Rectangle rect)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            switch (GetTabAlignment(this))
            {
                // Mirrors the Top case: negative sweeps turn the arcs so that the rounded corners
                // are at the bottom edge.
                case TabAlignment.Bottom:
                    rect.X++;
                    rect.Width -= 2;
                    AddPathLine(graphicsPath, rect.X, rect.Y, rect.X, rect.Bottom - cornerRadius / 2);
                    AddPathArc(graphicsPath, rect.X, rect.Bottom - cornerRadius, cornerRadius, cornerRadius, 180f, -90f);
                    AddPathArc(graphicsPath, rect.Right - cornerRadius, rect.Bottom - cornerRadius, cornerRadius, cornerRadius, 90f, -90f);
                    AddPathLine(graphicsPath, rect.Right, rect.Bottom - cornerRadius / 2, rect.Right, rect.Y);
                    break;
                // Shrinks the height rather than the width, since the rounded corners run down the
                // left edge.
                case TabAlignment.Left:
                    rect.Y++;
                    rect.Height -= 2;
                    AddPathLine(graphicsPath, rect.Right, rect.Y, rect.X + cornerRadius / 2, rect.Y);
                    AddPathArc(graphicsPath, rect.X, rect.Y, cornerRadius, cornerRadius, 270f, -90f);
                    AddPathArc(graphicsPath, rect.X, rect.Bottom - cornerRadius, cornerRadius, cornerRadius, 180f, -90f);
                    AddPathLine(graphicsPath, rect.X + cornerRadius / 2, rect.Bottom, rect.Right, rect.Bottom);
                    break;
                case TabAlignment.Top:
                    rect.X++;
                    rect.Width -= 2;
                    AddPathLine(graphicsPath, rect.X, rect.Bottom, rect.X, rect.Y + cornerRadius / 2);
                    AddPathArc(graphicsPath, rect.X, rect.Y, cornerRadius, cornerRadius, 180f, 90f);
                    AddPathArc(graphicsPath, rect.Right - cornerRadius, rect.Y, cornerRadius, cornerRadius, 270f, 90f);
                    AddPathLine(graphicsPath, rect.Right, rect.Y + cornerRadius / 2, rect.Right, rect.Bottom);
                    break;
                case TabAlignment.Right:
                    rect.Y++;
                    rect.Height -= 2;
                    AddPathLine(graphicsPath, rect.X, rect.Y, rect.Right - cornerRadius / 2, rect.Y);
                    AddPathArc(graphicsPath, rect.Right - cornerRadius, rect.Y, cornerRadius, cornerRadius, 270f, 90f);
                    AddPathArc(graphicsPath, rect.Right - cornerRadius, rect.Bottom - cornerRadius, cornerRadius, cornerRadius, 0f, 90f);
                    AddPathLine(graphicsPath, rect.Right - cornerRadius / 2, rect.Bottom, rect.X, rect.Bottom);
                    break;
            }
            // Joins the last point back to the first, which closes the figure along the side that
            // meets the page.
            graphicsPath.CloseFigure();
            return graphicsPath;
        }

        /// <summary>
        /// Adds a signed offset to each channel of the colour. Sums above 255 are capped at 255,
        /// and any other sum is passed to MaxInt together with 0. Example: red 200 with offset +80
        /// gives 280, which becomes 255.
        /// </summary>
        private Color OffsetColor(Color color, int alpha, int red, int green, int blue)
        {
            int a = color.A;
            int r = color.R;
            int g = color.G;
            int b = color.B;
            alpha = (((alpha + a) <= 255) ? MaxInt(alpha + a, 0) : 255);
            red = (((red + r) <= 255) ? MaxInt(red + r, 0) : 255);
            green = (((green + g) <= 255) ? MaxInt(green + g, 0) : 255);
            blue = (((blue + b) <= 255) ? MaxInt(blue + b, 0) : 255);
            return CreateColorFromArgb(alpha, red, green, blue);
        }

        private void EndPageAnimation()
        {
            EndAnimatorUpdate(GetAnimator(), this);
        }

        /// <summary>
        /// Despite the parameter names, this takes red, green and blue and gives an opaque colour
        /// (alpha 255). Each value must be 0 to 255, or Color.FromArgb throws ArgumentException.
        /// </summary>
        internal static Color ColorFromRgb(int a, int b, int c)
        {
            return Color.FromArgb(a, b, c);
        }

        internal static Color TransparentColor()
        {
            return Color.Transparent;
        }

        /// <summary>
        /// The TabImage wrappers return the resource images as object, so callers must cast them
        /// back to Image.
        /// </summary>
        internal static object GetTabImage1()
        {
            return Properties.Resources.TabImage1();
        }

        internal static object GetTabImage2()
        {
            return Properties.Resources.TabImage2();
        }

        internal static object GetTabImage3()
        {
            return Properties.Resources.TabImage3();
        }

        internal static object GetTabImage4()
        {
            return Properties.Resources.TabImage4();
        }

        internal static Color BlackColor()
        {
            return Color.Black;
        }

        internal static object GetTabImage5()
        {
            return Properties.Resources.TabImage5();
        }

        internal static object GetTabImage6()
        {
            return Properties.Resources.TabImage6();
        }

        internal static void SetItemSize(object a, Size b)
        {
            ((TabControl)a).ItemSize = b;
        }

        internal static void SetSizeMode(object a, TabSizeMode b)
        {
            ((TabControl)a).SizeMode = b;
        }

        internal static void SetBackColor(object a, Color b)
        {
            ((Control)a).BackColor = b;
        }

        /// <summary>
        /// Delegate.Combine returns the other delegate when either argument is null, so an empty
        /// handler field can be combined directly.
        /// </summary>
        internal static object CombineDelegates(object a, object b)
        {
            return Delegate.Combine((Delegate)a, (Delegate)b);
        }

        /// <summary>
        /// Delegate.Remove returns null once the last handler is removed, so callers must allow for
        /// a null result.
        /// </summary>
        internal static object RemoveDelegate(object a, object b)
        {
            return Delegate.Remove((Delegate)a, (Delegate)b);
        }

        /// <summary>
        /// Calls the closed handler directly, so the handler must not be null. Invoking a null
        /// delegate throws NullReferenceException.
        /// </summary>
        internal static void RaiseTabPageClosed(object a, object b, object c)
        {
            ((ClosedTabePageHandler)a)(b, (TabPageEventArgs)c);
        }

        internal static void RaiseTabPageClosing(object a, object b, object c)
        {
            ((ClosingTabePageHandler)a)(b, (TabPageEventArgs)c);
        }

        /// <summary>
        /// Gives static code access to the protected Events list through a SkinTabControl
        /// reference.
        /// </summary>
        internal static object GetEvents(object a)
        {
            return ((SkinTabControl)a).Events;
        }

        /// <summary>
        /// Handlers are stored under the key object given in b, so add and remove calls must pass
        /// the same key reference.
        /// </summary>
        internal static void AddEventHandler(object a, object b, object c)
        {
            ((EventHandlerList)a).AddHandler(b, (Delegate)c);
        }

        internal static void RemoveEventHandler(object a, object b, object c)
        {
            ((EventHandlerList)a).RemoveHandler(b, (Delegate)c);
        }

        internal static object GetTabPages(object a)
        {
            return ((TabControl)a).TabPages;
        }

        internal static void SetAnimationType(object a, AnimationType value)
        {
            ((SkinAnimator)a).AnimationType = value;
        }

        internal static object GetDefaultAnimation(object a)
        {
            return ((SkinAnimator)a).DefaultAnimation;
        }

        internal static void SetTimeCoeff(object a, float value)
        {
            ((Animation)a).TimeCoeff = value;
        }

        internal static void SetAnimateOnlyDifferences(object a, bool value)
        {
            ((Animation)a).AnimateOnlyDifferences = value;
        }

        /// <summary>
        /// Repaints only this control. InvalidateControlAndChildren with true also repaints its
        /// child controls.
        /// </summary>
        internal static void InvalidateControl(object a)
        {
            ((Control)a).Invalidate();
        }

        internal static int GetInterval(object a)
        {
            return ((SkinAnimator)a).Interval;
        }

        internal static void SetInterval(object a, int value)
        {
            ((SkinAnimator)a).Interval = value;
        }

        internal static void InvalidateControlAndChildren(object a, bool b)
        {
            ((Control)a).Invalidate(b);
        }

        internal static TabAlignment GetTabAlignment(object a)
        {
            return ((TabControl)a).Alignment;
        }

        /// <summary>
        /// The first string is the message text and the second is the caption.
        /// </summary>
        internal static DialogResult ShowMessage(object a, object b, MessageBoxButtons c, MessageBoxIcon e)
        {
            return MessageBox.Show((string)a, (string)b, c, e);
        }

        /// <summary>
        /// Size and Rectangle are compared by value, field by field, not by reference.
        /// </summary>
        internal static bool AreSizesDifferent(Size a, Size b)
        {
            return a != b;
        }

        internal static bool AreRectanglesDifferent(Rectangle a, Rectangle b)
        {
            return a != b;
        }

        internal static AnimationType GetAnimationType(object a)
        {
            return ((SkinAnimator)a).AnimationType;
        }

        internal static object GetBackgroundImage(object a)
        {
            return ((TabControl)a).BackgroundImage;
        }

        internal static void SetBackgroundImage(object a, object b)
        {
            ((TabControl)a).BackgroundImage = (Image)b;
        }

        internal static ImageLayout GetBackgroundImageLayout(object a)
        {
            return ((TabControl)a).BackgroundImageLayout;
        }

        internal static void SetBackgroundImageLayout(object a, ImageLayout b)
        {
            ((TabControl)a).BackgroundImageLayout = b;
        }

        internal static Rectangle GetDisplayRectangle(object a)
        {
            return ((TabControl)a).DisplayRectangle;
        }

        /// <summary>
        /// The Graphics belongs to the paint event, so callers should draw with it and not dispose
        /// it.
        /// </summary>
        internal static object GetPaintGraphics(object a)
        {
            return ((PaintEventArgs)a).Graphics;
        }

        internal static Rectangle GetClipRectangle(object a)
        {
            return ((PaintEventArgs)a).ClipRectangle;
        }
    }
}
