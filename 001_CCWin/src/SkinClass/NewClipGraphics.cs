/*
 * Temporarily swaps a Graphics clip region for the length of a using block, then restores the
 * saved clip and disposes the regions it owns.
 */
using System;
using System.Drawing;

namespace CCWin.SkinClass
{
    public class NewClipGraphics : IDisposable
    {
        public NewClipGraphics(Graphics g, Region newClip, bool disposeNewClip)
        {
            this.newClip = newClip;
            this.graphics = g;
            this.disposeNewClip = disposeNewClip;
            // Saved before the swap so Dispose can restore it; Dispose also disposes this saved
            // region.
            this.oldClip = g.Clip;
            g.Clip = newClip;
        }

        public void Dispose()
        {
            this.graphics.Clip = this.oldClip;
            this.oldClip.Dispose();
            // The caller passes true to give this object ownership of newClip.
            if (this.disposeNewClip)
            {
                this.newClip.Dispose();
            }
        }

        private Region oldClip;

        private Region newClip;

        private Graphics graphics;

        private bool disposeNewClip;
    }
}
