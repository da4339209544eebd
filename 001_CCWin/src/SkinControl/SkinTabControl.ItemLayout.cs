/*
 * Computes where a tab's icon and caption go inside a tab header rectangle, based on
 * PageImagePosition and PageTextAlign. It picks an image from either the SkinTabPage's own image
 * or the control's ImageList. Every placement uses the fixed ImgSize rather than the image's own
 * dimensions.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
namespace CCWin.SkinControl
{
    public partial class SkinTabControl : TabControl
    {
        /// <summary>
        /// Returns both rectangles through out parameters. imageRect stays Rectangle.Empty when no
        /// image is found, and textRect then covers the whole tabArea.
        /// </summary>
        private void LayoutPageRectangles(TabPage page, Rectangle tabArea, out Rectangle imageRect, out Rectangle textRect)
        {
            // The measured caption size drives centring and side-by-side placement. It is measured
            // with the page's font, so a different drawing font could misalign the caption.
            Size textSize = TextRenderer.MeasureText(page.Text, page.Font);
            int textImgSpace = 0;
            // The gap is added only when there is a caption, so an icon-only tab centres the image
            // alone.
            if (page.Text.Length != 0)
            {
                textImgSpace = ImgTxtSpace;
            }
            imageRect = Rectangle.Empty;
            textRect = Rectangle.Empty;
            Image pageImage = null;
            // A SkinTabPage image takes priority. The ImageList is consulted only when that image
            // is absent.
            if (page is SkinTabPage)
            {
                SkinTabPage sp = (SkinTabPage)page;
                if (sp.TabItemImage != null)
                {
                    pageImage = sp.TabItemImage;
                }
            }
            if (pageImage == null)
            {
                // ImageIndex wins over ImageKey whenever it is not -1. The key lookup runs only in
                // the else branch.
                if (page.ImageIndex != -1)
                {
                    if (this.ImageList != null)
                    {
                        using (Image listImage = this.ImageList.Images[page.ImageIndex])
                        {
                            pageImage = listImage;
                        }
                    }
                }
                else if (page.ImageKey != null && this.ImageList != null)
                {
                    using (Image listImage = this.ImageList.Images[page.ImageKey])
                    {
                        pageImage = listImage;
                    }
                }
            }
            // Only the presence of an image matters from here on, since all the arithmetic below
            // uses ImgSize.
            if (pageImage == null)
            {
                textRect = tabArea;
                return;
            }
            if (this.PageImagePosition == ePageImagePosition.Top)
            {
                // The image and caption are stacked and centred as one block. For example, with
                // tabArea (0,0,100,40), ImgSize 16x16, text 30x13 and a gap of 2, the image lands
                // at (42,4).
                imageRect = new Rectangle(tabArea.X + (tabArea.Width - this.ImgSize.Width) / 2, tabArea.Y + (tabArea.Height - (ImgSize.Height + textSize.Height + textImgSpace)) / 2, ImgSize.Width, ImgSize.Height);
                // The caption takes the rest of the tab below the image. With the example above,
                // that is Y=22 and height 18.
                textRect = new Rectangle(tabArea.X, imageRect.Bottom + textImgSpace, tabArea.Width, tabArea.Height - (imageRect.Bottom + textImgSpace - tabArea.Top));
            }
            else if (this.PageImagePosition == ePageImagePosition.Right)
            {
                // Left-aligned captions start at the tab's left edge, with the image directly
                // after the text.
                if (this.PageTextAlign == ContentAlignment.BottomLeft || this.PageTextAlign == ContentAlignment.MiddleLeft || this.PageTextAlign == ContentAlignment.TopLeft)
                {
                    imageRect = new Rectangle(tabArea.X + textSize.Width + textImgSpace, tabArea.Y + (tabArea.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    textRect = new Rectangle(tabArea.X, tabArea.Y + (tabArea.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                }
                else if (this.PageTextAlign == ContentAlignment.BottomCenter || this.PageTextAlign == ContentAlignment.MiddleCenter || this.PageTextAlign == ContentAlignment.TopCenter)
                {
                    // Text plus image are centred as a pair, and the image is shifted right by
                    // text width plus gap. For example, a 100-wide tab gives (100-48)/2+32 = 58.
                    imageRect = new Rectangle(tabArea.X + (tabArea.Width - (ImgSize.Width + textSize.Width + textImgSpace)) / 2 + (textSize.Width + textImgSpace), tabArea.Y + (tabArea.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    textRect = new Rectangle(imageRect.X - textSize.Width - textImgSpace, tabArea.Y + (tabArea.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                }
                else
                {
                    // Remaining alignments (the Right variants) pin the image to the right edge,
                    // with the caption just before it.
                    imageRect = new Rectangle(tabArea.X + tabArea.Width - ImgSize.Width, tabArea.Y + (tabArea.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    textRect = new Rectangle(imageRect.X - textSize.Width - textImgSpace, tabArea.Y + (tabArea.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                }
            }
            else if (this.PageImagePosition == ePageImagePosition.Bottom)
            {
                imageRect = new Rectangle(tabArea.X + (tabArea.Width - ImgSize.Width) / 2, tabArea.Y + (tabArea.Height - (ImgSize.Height + textSize.Height + textImgSpace)) / 2 + (textSize.Height + textImgSpace), ImgSize.Width, ImgSize.Height);
                // The caption fills the space from the tab top down to the gap above the image.
                textRect = new Rectangle(tabArea.X, tabArea.Y, tabArea.Width, imageRect.Y - tabArea.Y - textImgSpace);
            }
            else if (this.PageImagePosition == ePageImagePosition.Left)
            {
                if (this.PageTextAlign == ContentAlignment.BottomLeft || this.PageTextAlign == ContentAlignment.MiddleLeft || this.PageTextAlign == ContentAlignment.TopLeft)
                {
                    imageRect = new Rectangle(tabArea.X, tabArea.Y + (tabArea.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    // The caption width is whatever is left of the tab after the image and gap.
                    textRect = new Rectangle(imageRect.Right + textImgSpace, tabArea.Y + (tabArea.Height - textSize.Height) / 2, tabArea.Width - ImgSize.Width - (imageRect.X - tabArea.X) - textImgSpace, textSize.Height);
                }
                else if (this.PageTextAlign == ContentAlignment.BottomCenter || this.PageTextAlign == ContentAlignment.MiddleCenter || this.PageTextAlign == ContentAlignment.TopCenter)
                {
                    imageRect = new Rectangle(tabArea.X + (tabArea.Width - (ImgSize.Width + textSize.Width + textImgSpace)) / 2, tabArea.Y + (tabArea.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    textRect = new Rectangle(imageRect.Right + textImgSpace, tabArea.Y + (tabArea.Height - textSize.Height) / 2, tabArea.Width - ImgSize.Width - (imageRect.X - tabArea.X) - textImgSpace, textSize.Height);
                }
                else
                {
                    // Right-aligned: text ends at the tab's right edge, with the image before it.
                    // A 100-wide tab with 30-wide text and a gap of 2 puts the image at 52 and the
                    // text at 70.
                    imageRect = new Rectangle(tabArea.X + tabArea.Width - (textSize.Width + textImgSpace) - ImgSize.Width, tabArea.Y + (tabArea.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    textRect = new Rectangle(imageRect.Right + textImgSpace, tabArea.Y + (tabArea.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                }
            }
        }
    }
}
