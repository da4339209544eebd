using System.Runtime.CompilerServices;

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
        object graphics;
        System.Drawing.Text.TextRenderingHint previousHint;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRenderingScope(System.Drawing.Graphics graphics)
            : this(graphics, System.Drawing.Text.TextRenderingHint.AntiAlias) { PrepareRuntime(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRenderingScope(System.Drawing.Graphics graphics, System.Drawing.Text.TextRenderingHint hint)
        {
            PrepareRuntime();
            InitializeInstance(this);
            this.graphics = graphics;
            if (IsSuppressed() || IsEnabled())
                previousHint = GetTextRenderingHint(graphics);
            SetTextRenderingHint(this.graphics, hint);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose() { SetTextRenderingHint(graphics, previousHint); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static TextRenderingScope() { InitializeStatics(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareRuntime() { Bootstrap.StartupHelper.Initialize(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEnabled() { return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSuppressed() { return false; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Text.TextRenderingHint GetTextRenderingHint(object graphics) { return ((System.Drawing.Graphics)graphics).TextRenderingHint; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextRenderingHint(object graphics, System.Drawing.Text.TextRenderingHint hint) { ((System.Drawing.Graphics)graphics).TextRenderingHint = hint; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeStatics() { StartupHelper.StartupHelper.Initialize(); }
    }
}
