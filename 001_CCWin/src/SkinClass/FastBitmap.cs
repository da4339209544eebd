using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinClass
{
    /// <summary>
    /// Unsafe and disposable wrapper around 32bits per pixels bitmaps allowing very fast per-pixel processing.
    /// </summary>
    public class FastBitmap : IDisposable, ICloneable
    {
        Bitmap bitmap;
        internal System.Drawing.Imaging.BitmapData lockedData;

        #region Constructors
        FastBitmap()
        {

        }

        /// <summary>
        /// Creates a new FastBitmap object from an existing .Net bitmap object.
        /// </summary>
        /// <param name="bitmap">Bitmap to use to create the FastBitmap.</param>
        public FastBitmap(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        /// <summary>
        /// Creates a new FastBitmap object using the specified bitmap parameters.
        /// </summary>
        /// <param name="width">Width of the bitmap (in pixels).</param>
        /// <param name="height">Height of the bitmap (in pixels).</param>
        /// <param name="format">Pixel format of the bitmap. It must be a ARGB 32bits per pixel format, like Format32bppArgb, Format32bppPArgb and Format32bppRgb.</param>
        public FastBitmap(int width, int height, System.Drawing.Imaging.PixelFormat format)
        {
            bitmap = new Bitmap(width, height, format);
        }

        /// <summary>
        /// Create a clone of the FastBitmap object along with its underlying .Net bitmap.
        /// </summary>
        /// The newly created FastBitmap object.
        /// <returns>Returns a FastBitmap object.</returns>
        public object Clone()
        {
            return new FastBitmap
            {
                bitmap = (Bitmap)this.bitmap.Clone()
            };
        }
        #endregion

        #region Implementation of IDisposable
        /// <summary>
        /// Disposes the FastBitmap associated memory and the underlying .Net bitmap.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// Disposes the FastBitmap associated memory and the underlying .Net bitmap if requested to.
        /// </summary>
        /// <param name="disposing">If set to true, the underlying .Net bitmap object will be released.</param>
        protected virtual void Dispose(bool disposing)
        {
            Unlock();
            if (disposing)
            {
                bitmap.Dispose();
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the .Net bitmap object contained in the currrent FastBitmap.
        /// </summary>
        /// Releasing the underlying .Net bitmap will cause the FastBitmap instance to be invalidated. It must be unlocked first.
        public Bitmap Bitmap
        {
            get { return bitmap; }
            set { if (value != null) bitmap = value; }
        }

        /// <summary>The height of the underlying .Net bitmap in pixels.</summary>
        public int Height
        {
            get { return bitmap.Height; }
        }

        /// <summary>The width of the underlying .Net bitmap in pixels.</summary>
        public int Width
        {
            get { return bitmap.Width; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the ARGB value of the specified coordinates as an intensity (ie.: 0 == black to 255 == white)
        /// </summary>
        /// <param name="x">Horizontal coordinates of the pixel (in pixels).</param>
        /// <param name="y">Vertical coordinates of the pixel (in pixels).</param>
        /// <returns>Returns the intensity of the pixel at the specified location.</returns>
        public byte GetIntensity(int x, int y)
        {
            Color pixel = GetPixel(x, y);
            return (byte)(pixel.R * 0.3 + pixel.G * 0.59 + pixel.B * 0.11 + 0.5);
        }

        /// <summary>
        /// Gets the ARGB value of the specified coordinates.
        /// </summary>
        /// <param name="x">Horizontal coordinates of the pixel (in pixels).</param>
        /// <param name="y">Vertical coordinates of the pixel (in pixels).</param>
        /// <returns>Returns a System.Drawing.Color that represents the color at the specified location.</returns>
        public unsafe Color GetPixel(int x, int y)
        {
            uint* scan0 = (uint*)lockedData.Scan0;

            if (lockedData.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                byte* dataPtr = (byte*)scan0 + y * lockedData.Stride + x * 4;
                return Color.FromArgb(dataPtr[3], dataPtr[2], dataPtr[1], dataPtr[0]);
            }
            else if (lockedData.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                byte* dataPtr = (byte*)scan0 + y * lockedData.Stride + x * 3;
                return Color.FromArgb(dataPtr[2], dataPtr[1], dataPtr[0]);
            }

            return Color.Empty;
        }

        /// <summary>
        /// Locks the underlying bitmap and make all bitmaps operations possible.
        /// </summary>
        /// <seealso cref="Unlock"/>
        /// <seealso cref="lockedData"/>
        public void Lock()
        {
            lockedData = bitmap.LockBits(
                new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite,
                bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb || bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppRgb ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : bitmap.PixelFormat);
        }

        /// <summary>
        /// Saves the bitmap to the specified path.
        /// </summary>
        /// <param name="filename">Full output path (including the filename and extension) used to save the bitmap.</param>
        public void Save(string filename)
        {
            bitmap.Save(filename);
        }

        /// <summary>
        /// Saves the bitmap to the specified path and using the specified image format.
        /// </summary>
        /// <param name="filename">Full output path (including the filename and extension) used to save the bitmap.</param>
        /// <param name="format">Format to save the image as.</param>
        public void Save(string filename, System.Drawing.Imaging.ImageFormat format)
        {
            bitmap.Save(filename, format);
        }

        /// <summary>
        /// Sets the ARGB value of the specified coordinates.
        /// </summary>
        /// <param name="x">Horizontal coordinates of the pixel (in pixels).</param>
        /// <param name="y">Vertical coordinates of the pixel (in pixels).</param>
        /// <param name="c">The new System.Drawing.Color to assign at specified location.</param>
        public unsafe void SetPixel(int x, int y, Color c)
        {
            byte* dataPtr;

            if (lockedData.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                dataPtr = (byte*)lockedData.Scan0 + y * lockedData.Stride + x * 4;
                *dataPtr++ = c.B;
                *dataPtr++ = c.G;
                *dataPtr++ = c.R;
                *dataPtr++ = c.A;
            }
            else if (lockedData.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                dataPtr = (byte*)lockedData.Scan0 + y * lockedData.Stride + x * 3;
                *dataPtr++ = c.B;
                *dataPtr++ = c.G;
                *dataPtr++ = c.R;
            }
        }

        /// <summary>
        /// Unlocks (release) the underlying bitmap. Once unlocked, no more bitmaps operations are allowed and their results.
        /// May be ignored (or could trigger an error) until the underlying bitmap is locked again.
        /// <para>Releasing the System.Drawing.Imaging.BitmapData object while it is still in use will trigger a Warning: Releasing locked bitmap data!!! MSDN message.</para>
        /// </summary>
        /// <seealso cref="Lock"/>
        /// <seealso cref="lockedData"/>
        public void Unlock()
        {
            if (lockedData != null)
            {
                bitmap.UnlockBits(lockedData);
                lockedData = null;
            }
        }
        #endregion
    }

}
