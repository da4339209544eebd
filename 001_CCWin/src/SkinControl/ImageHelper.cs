using System.Drawing;
using System.Drawing.Imaging;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 图片的格式判断与保存。
    /// </summary>
    public static class ImageHelper
    {
        public static bool IsGif(Image image)
        {
            return image.RawFormat.Guid == ImageFormat.Gif.Guid;
        }

        public static void Save(Image image, string path, ImageFormat format)
        {
            image.Save(path, format);
        }
    }
}
