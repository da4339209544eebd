
/*
 * Temporarily changes a Graphics object's TextRenderingHint and restores the earlier hint on
 * Dispose, so it suits a using block around text drawing. The constructor saves the current hint
 * before it writes the new one.
 */
using TextRendering;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
namespace TextRendering
{
    partial class TextRenderingScope: IDisposable
    {
        /// <summary>
        /// Stored as object; the static accessors cast it back to Graphics.
        /// </summary>
        object graphics;
        System.Drawing.Text.TextRenderingHint previousHint;
        /// <summary>
        /// With no hint given, text is drawn with AntiAlias until the scope is disposed.
        /// </summary>
        public TextRenderingScope(System.Drawing.Graphics graphics)
            : this(graphics, System.Drawing.Text.TextRenderingHint.AntiAlias) { PrepareRuntime(); }
        public TextRenderingScope(System.Drawing.Graphics graphics, System.Drawing.Text.TextRenderingHint hint)
        {
            PrepareRuntime();
            InitializeInstance(this);
            this.graphics = graphics;
            // IsEnabled returns true, so this condition always holds and the earlier hint is saved
            // before it is overwritten.
            if (IsSuppressed() || IsEnabled())
                previousHint = GetTextRenderingHint(graphics);
            SetTextRenderingHint(this.graphics, hint);
        }
        /// <summary>
        /// Writes back the hint saved in the constructor; a second call assigns the same value
        /// again.
        /// </summary>
        public void Dispose() { SetTextRenderingHint(graphics, previousHint); }
        static TextRenderingScope() { InitializeStatics(); }
        internal static void PrepareRuntime() { Bootstrap.StartupHelper.Initialize(); }
        internal static bool IsEnabled() { return true; }
        internal static bool IsSuppressed() { return false; }
        internal static System.Drawing.Text.TextRenderingHint GetTextRenderingHint(object graphics) { return ((System.Drawing.Graphics)graphics).TextRenderingHint; }
        internal static void SetTextRenderingHint(object graphics, System.Drawing.Text.TextRenderingHint hint) { ((System.Drawing.Graphics)graphics).TextRenderingHint = hint; }
        internal static void InitializeStatics() { StartupHelper.StartupHelper.Initialize(); }
    }
}
