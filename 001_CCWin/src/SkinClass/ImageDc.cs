/*
 * Wraps a GDI memory device context that has a bitmap selected into it, built from a temporary
 * display DC and an optional caller bitmap. Hdc and HBmp stay usable until Dispose, which puts
 * back the prior bitmap and deletes the bitmap and the DC.
 */
using System;
using System.Security.Permissions;
using CCWin.Win32;

namespace CCWin.SkinClass
{
    [PermissionSet(SecurityAction.Demand, Name="FullTrust")]
    public class ImageDc : IDisposable
    {

        /// <summary>
        /// The passed bitmap becomes owned: Dispose deletes it, so the caller must not delete it
        /// too.
        /// </summary>
        public ImageDc(int width, int height, IntPtr hBmp)
        {
            Create(width, height, hBmp);
        }



        public ImageDc(int width, int height)
        {
            Create(width, height, IntPtr.Zero);
        }

        private int _height;
        private int _width;
        private IntPtr _hdc = IntPtr.Zero;
        private IntPtr _hBmp = IntPtr.Zero;
        private IntPtr _oldBmp = IntPtr.Zero;

        public IntPtr Hdc
        {
            get { return _hdc; }
        }

        public IntPtr HBmp
        {
            get { return _hBmp; }
        }

        private void Create(int width, int height, IntPtr hBmp)
        {
            IntPtr handle = IntPtr.Zero;
            // The display DC serves only as a compatibility template and is deleted when Create
            // ends.
            handle = NativeMethods.CreateDCA("DISPLAY", "", "", 0);
            _hdc = NativeMethods.CreateCompatibleDC(handle);
            if (hBmp == IntPtr.Zero)
            {
                _hBmp = NativeMethods.CreateCompatibleBitmap(handle, width, height);
            }
            else
            {
                _hBmp = hBmp;
            }

            _oldBmp = NativeMethods.SelectObject(_hdc, _hBmp);

            // A zero result means selection failed; Release then zeroes every handle and the sizes
            // stay 0.
            if (_oldBmp == IntPtr.Zero)
            {
                Release();
            }
            else
            {
                _width = width;
                _height = height;
            }

            NativeMethods.DeleteDC(handle);
        }

        private void Release()
        {
            if (_oldBmp != IntPtr.Zero)
            {
                // The original bitmap is put back first, since GDI will not delete a bitmap still
                // selected into a DC.
                NativeMethods.SelectObject(_hdc, _oldBmp);
                _oldBmp = IntPtr.Zero;
            }
            if (_hBmp != IntPtr.Zero)
            {
                NativeMethods.DeleteObject(_hBmp);
                _hBmp = IntPtr.Zero;
            }
            if (_hdc != IntPtr.Zero)
            {
                NativeMethods.DeleteDC(_hdc);
                _hdc = IntPtr.Zero;
            }
        }


        public void Dispose()
        {
            Release();
        }
    }
}
