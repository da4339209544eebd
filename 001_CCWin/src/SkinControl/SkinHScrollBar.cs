/*
 * Offers a toolbox-visible scroll bar that reuses SkinScrollBarBase and differs from it only by
 * reporting a horizontal orientation.
 */
namespace CCWin.SkinControl
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.ComponentModel.Design;
    using System.ComponentModel;

    [ToolboxItem(true)]
    public class SkinHScrollBar : SkinScrollBarBase
    {
        /// <summary>
        /// Does nothing itself, so all setup comes from the base constructor.
        /// </summary>
        public SkinHScrollBar()
        {
        }

        protected override Orientation BarOrientation
        {
            get
            {
                // This is a fixed value that does not depend on any state.
                return Orientation.Horizontal;
            }
        }
    }
}
