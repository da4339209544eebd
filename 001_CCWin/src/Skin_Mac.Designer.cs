using System.Windows.Forms;
using CCWin;

namespace CCWin
{
    partial class Skin_Mac
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
