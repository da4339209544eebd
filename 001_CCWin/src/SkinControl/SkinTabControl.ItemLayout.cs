using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
namespace CCWin.SkinControl
{
    public partial class SkinTabControl : TabControl
    {
        private void LayoutPageRectangles(TabPage Ref__page, Rectangle Ref__tabAreaRet, out Rectangle Ref__imageRect, out Rectangle Ref__textRect)
        {
            Size textSize = TextRenderer.MeasureText(Ref__page.Text, Ref__page.Font);
            int textImgSpace = 0;
            if (Ref__page.Text.Length != 0)
            {
                textImgSpace = ImgTxtSpace;
            }
            Ref__imageRect = Rectangle.Empty;
            Ref__textRect = Rectangle.Empty;
            Image pageImage = null;
            if (Ref__page is SkinTabPage)
            {
                SkinTabPage sp = (SkinTabPage)Ref__page;
                if (sp.TabItemImage != null)
                {
                    pageImage = (Image)sp.TabItemImage;
                }
            }
            if (pageImage == null)
            {
                if (Ref__page.ImageIndex != -1)
                {
                    if (this.ImageList != null)
                    {
                        using (Image listImage = this.ImageList.Images[Ref__page.ImageIndex])
                        {
                            pageImage = listImage;
                        }
                    }
                }
                else if (Ref__page.ImageKey != null && this.ImageList != null)
                {
                    using (Image listImage = this.ImageList.Images[Ref__page.ImageKey])
                    {
                        pageImage = listImage;
                    }
                }
            }
            if (pageImage == null)
            {
                Ref__textRect = Ref__tabAreaRet;
                return;
            }
            if (this.PageImagePosition == ePageImagePosition.Top)
            {
                Ref__imageRect = new Rectangle(Ref__tabAreaRet.X + (Ref__tabAreaRet.Width - this.ImgSize.Width) / 2, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - (ImgSize.Height + textSize.Height + textImgSpace)) / 2, ImgSize.Width, ImgSize.Height);
                Ref__textRect = new Rectangle(Ref__tabAreaRet.X, Ref__imageRect.Bottom + textImgSpace, Ref__tabAreaRet.Width, Ref__tabAreaRet.Height - (Ref__imageRect.Bottom + textImgSpace - Ref__tabAreaRet.Top));
            }
            else if (this.PageImagePosition == ePageImagePosition.Right)
            {
                if (this.PageTextAlign == ContentAlignment.BottomLeft || this.PageTextAlign == ContentAlignment.MiddleLeft || this.PageTextAlign == ContentAlignment.TopLeft)
                {
                    Ref__imageRect = new Rectangle(Ref__tabAreaRet.X + textSize.Width + textImgSpace, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    Ref__textRect = new Rectangle(Ref__tabAreaRet.X, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                }
                else if (this.PageTextAlign == ContentAlignment.BottomCenter || this.PageTextAlign == ContentAlignment.MiddleCenter || this.PageTextAlign == ContentAlignment.TopCenter)
                {
                    Ref__imageRect = new Rectangle(Ref__tabAreaRet.X + (Ref__tabAreaRet.Width - (ImgSize.Width + textSize.Width + textImgSpace)) / 2 + (textSize.Width + textImgSpace), Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    Ref__textRect = new Rectangle(Ref__imageRect.X - textSize.Width - textImgSpace, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                }
                else
                {
                    Ref__imageRect = new Rectangle(Ref__tabAreaRet.X + Ref__tabAreaRet.Width - ImgSize.Width, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    Ref__textRect = new Rectangle(Ref__imageRect.X - textSize.Width - textImgSpace, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                }
            }
            else if (this.PageImagePosition == ePageImagePosition.Bottom)
            {
                Ref__imageRect = new Rectangle(Ref__tabAreaRet.X + (Ref__tabAreaRet.Width - ImgSize.Width) / 2, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - (ImgSize.Height + textSize.Height + textImgSpace)) / 2 + (textSize.Height + textImgSpace), ImgSize.Width, ImgSize.Height);
                Ref__textRect = new Rectangle(Ref__tabAreaRet.X, Ref__tabAreaRet.Y, Ref__tabAreaRet.Width, Ref__imageRect.Y - Ref__tabAreaRet.Y - textImgSpace);
            }
            else if (this.PageImagePosition == ePageImagePosition.Left)
            {
                if (this.PageTextAlign == ContentAlignment.BottomLeft || this.PageTextAlign == ContentAlignment.MiddleLeft || this.PageTextAlign == ContentAlignment.TopLeft)
                {
                    Ref__imageRect = new Rectangle(Ref__tabAreaRet.X, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    Ref__textRect = new Rectangle(Ref__imageRect.Right + textImgSpace, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - textSize.Height) / 2, Ref__tabAreaRet.Width - ImgSize.Width - (Ref__imageRect.X - Ref__tabAreaRet.X) - textImgSpace, textSize.Height);
                }
                else if (this.PageTextAlign == ContentAlignment.BottomCenter || this.PageTextAlign == ContentAlignment.MiddleCenter || this.PageTextAlign == ContentAlignment.TopCenter)
                {
                    Ref__imageRect = new Rectangle(Ref__tabAreaRet.X + (Ref__tabAreaRet.Width - (ImgSize.Width + textSize.Width + textImgSpace)) / 2, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    Ref__textRect = new Rectangle(Ref__imageRect.Right + textImgSpace, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - textSize.Height) / 2, Ref__tabAreaRet.Width - ImgSize.Width - (Ref__imageRect.X - Ref__tabAreaRet.X) - textImgSpace, textSize.Height);
                }
                else
                {
                    Ref__imageRect = new Rectangle(Ref__tabAreaRet.X + Ref__tabAreaRet.Width - (textSize.Width + textImgSpace) - ImgSize.Width, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
                    Ref__textRect = new Rectangle(Ref__imageRect.Right + textImgSpace, Ref__tabAreaRet.Y + (Ref__tabAreaRet.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                }
            }
        }
    }
}
