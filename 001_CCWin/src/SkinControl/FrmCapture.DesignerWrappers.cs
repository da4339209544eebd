using CCWin.SkinClass;
using CCWin.SkinControl;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndComponentInit(object a)
        {
            ((ISupportInitialize)a).EndInit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object a, bool b)
        {
            ((Control)a).ResumeLayout(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object a)
        {
            ((Control)a).PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UnloadMouseHook(object a)
        {
            return ((MouseHook)a).UnLoadHook();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSteelBluePen()
        {
            return Pens.SteelBlue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color ReadChangedColor(object a)
        {
            return ((ColorChangedEventArgs)a).Color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetString(int a)
        {
            return (string)Localization.ResourceLookup.GetString(a);
        }
    }
}
