/*
 * Static pass-through helpers for the capture form: each casts its object argument to a concrete
 * type and forwards one call, so an argument of the wrong type throws InvalidCastException.
 * GetString looks up a string by integer key through Localization.ResourceLookup.
 */
using CCWin.SkinClass;
using CCWin.SkinControl;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        internal static void EndComponentInit(object a)
        {
            ((ISupportInitialize)a).EndInit();
        }

        internal static void ResumeControlLayout(object a, bool b)
        {
            ((Control)a).ResumeLayout(b);
        }

        internal static void PerformControlLayout(object a)
        {
            ((Control)a).PerformLayout();
        }

        internal static bool UnloadMouseHook(object a)
        {
            return ((MouseHook)a).UnLoadHook();
        }

        internal static object GetSteelBluePen()
        {
            // Pens.SteelBlue is a shared system pen, so callers must not dispose it.
            return Pens.SteelBlue;
        }

        internal static Color ReadChangedColor(object a)
        {
            return ((ColorChangedEventArgs)a).Color;
        }

        internal static string GetString(int a)
        {
            return (string)Localization.ResourceLookup.GetString(a);
        }
    }
}
