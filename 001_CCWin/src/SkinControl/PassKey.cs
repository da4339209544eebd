/*
 * An on-screen keyboard form that edits a caller-supplied TextBox and opens at caller-given
 * coordinates. Each character button appends its current label to the box, Backspace trims the
 * last character, and Close and Enter both close the form. Caps and Shift relabel keys in place:
 * they share one case flag, and Shift also swaps symbol-key labels using text stored in each
 * button's Tag. Both toggle buttons show their DownBack image while held and get their saved
 * images back when released.
 */
using CCWin;
using CCWin.SkinControl;
using M_Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
	public partial class PassKey : Form
	{
        /// <summary>
        /// Target of every edit; the handlers change its Text directly, so it must be non-null
        /// before any key is clicked.
        /// </summary>
        private TextBox textBox;
        /// <summary>
        /// Screen position from the constructor, stored here and applied to Location when the form
        /// loads.
        /// </summary>
        private int left = 0;
        private int top = 0;
        /// <summary>
        /// Caps images saved while the button shows as pressed, so they can be put back on release.
        /// </summary>
        private Image capsNormalImage;
        private Image capsMouseImage;
        /// <summary>
        /// Shared by Caps and Shift: each click flips it, so pressing Shift while Caps is on turns
        /// letter keys lower case again.
        /// </summary>
        private bool isCapsLock = false;
        /// <summary>
        /// Tracks how the Caps button looks, separately from the case flag that Shift can also
        /// change.
        /// </summary>
        private bool isCapsPressed = false;
        private Image shiftNormalImage;
        private Image shiftMouseImage;
        private bool isShiftPressed = false;
        private IContainer components = null;
        private SkinButton skinButton1;
        private SkinButton capsButton;
        private SkinButton skinButton3;
        private SkinButton shiftButton;
        private SkinButton skinButton5;
        private ToolTip toolTip;
        private SkinButton skinButton6;
        private SkinButton skinButton7;
        private SkinButton skinButton8;
        private SkinButton skinButton9;
        private SkinButton skinButton10;
        private SkinButton skinButton11;
        private SkinButton skinButton12;
        private SkinButton skinButton13;
        private SkinButton skinButton14;
        private SkinButton skinButton15;
        private SkinButton skinButton16;
        private SkinButton skinButton17;
        private SkinButton skinButton18;
        private SkinButton skinButton19;
        private SkinButton skinButton20;
        private SkinButton skinButton21;
        private SkinButton skinButton22;
        private SkinButton skinButton23;
        private SkinButton skinButton24;
        private SkinButton skinButton25;
        private SkinButton skinButton26;
        private SkinButton skinButton27;
        private SkinButton skinButton28;
        private SkinButton skinButton29;
        private SkinButton skinButton30;
        private SkinButton skinButton31;
        private SkinButton skinButton32;
        private SkinButton skinButton33;
        private SkinButton skinButton34;
        private SkinButton skinButton35;
        private SkinButton skinButton36;
        private SkinButton skinButton37;
        private SkinButton skinButton38;
        private SkinButton skinButton39;
        private SkinButton skinButton40;
        private SkinButton skinButton41;
        private SkinButton skinButton42;
        private SkinButton skinButton43;
        private SkinButton skinButton44;
        private SkinButton skinButton45;
        private SkinButton skinButton46;
        private SkinButton skinButton47;
        private SkinButton skinButton48;
        private SkinButton skinButton49;
        private SkinButton skinButton50;
        private SkinButton skinButton51;
		public PassKey(int x, int y, TextBox txt)
		{
			InitializeComponent();
			textBox = txt;
			left = x;
			top = y;
			SetStyles();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.BackgroundImageLayout = ImageLayout.Zoom;
			base.OnPaint(e);
		}
        private void SetStyles()
        {
            // Double buffering with user painting keeps the zoomed background and skinned buttons
            // from flickering on redraw.
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            base.UpdateStyles();
        }
        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void EnterButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void BackspaceButton_Click(object sender, EventArgs e)
        {
            // Guard keeps Substring from getting a length of -1 on empty text.
            if (textBox.Text.Length > 0)
            {
                // Always removes the last character, wherever the caret is: "abc" becomes "ab".
                textBox.Text = textBox.Text.Substring(0, textBox.Text.Length - 1);
            }
        }
        private void KeyButton_Click(object sender, EventArgs e)
        {
            SkinButton skinButton = (SkinButton)sender;
            // Appends the button's current label, so earlier Caps or Shift relabelling decides
            // which character is typed.
            textBox.AppendText(skinButton.Text);
        }
        private void CapsButton_Click(object sender, EventArgs e)
        {
            isCapsLock = !isCapsLock;
            isCapsPressed = !isCapsPressed;
            foreach (SkinButton skinButton in base.Controls)
            {
                // Only buttons whose Tag equals the configured keyboard name are letter keys whose
                // case changes.
                if (skinButton.Tag.ToString().Equals(JsonStatic.SkinConfig.Names._Keyboard))
                {
                    skinButton.Text = (isCapsLock ? skinButton.Text.ToUpper() : skinButton.Text.ToLower());
                }
            }
            // On release, the saved images are restored; on press, they are saved first and then
            // both normal and hover show DownBack, so the key looks held even under the mouse.
            if (!isCapsPressed)
            {
                capsButton.NormlBack = capsNormalImage;
                capsButton.MouseBack = capsMouseImage;
                return;
            }
            capsNormalImage = capsButton.NormlBack;
            capsMouseImage = capsButton.MouseBack;
            capsButton.NormlBack = capsButton.DownBack;
            capsButton.MouseBack = capsButton.DownBack;
        }
        private void ShiftButton_Click(object sender, EventArgs e)
        {
            isCapsLock = !isCapsLock;
            isShiftPressed = !isShiftPressed;
            foreach (SkinButton skinButton in base.Controls)
            {
                if (skinButton.Tag.ToString().Equals(JsonStatic.SkinConfig.Names._Keyboard))
                {
                    skinButton.Text = (isCapsLock ? skinButton.Text.ToUpper() : skinButton.Text.ToLower());
                }
            }
            foreach (SkinButton skinButton in base.Controls)
            {
                // Symbol keys keep a prefix character, the shifted character and then the normal
                // text in their Tag. For example, with a Tag of that prefix followed by "!1",
                // Shift on shows "!" and Shift off shows "1".
                if (skinButton.Tag.ToString().Substring(0, 1).Equals(JsonStatic.SkinConfig.Names._Normal))
                {
                    skinButton.Text = (isShiftPressed ? skinButton.Tag.ToString().Substring(1, 1) : skinButton.Tag.ToString().Substring(2));
                }
            }
            // Same save-and-restore image swap as the Caps button, driven by the Shift state.
            if (!isShiftPressed)
            {
                shiftButton.NormlBack = shiftNormalImage;
                shiftButton.MouseBack = shiftMouseImage;
                return;
            }
            shiftNormalImage = shiftButton.NormlBack;
            shiftMouseImage = shiftButton.MouseBack;
            shiftButton.NormlBack = shiftButton.DownBack;
            shiftButton.MouseBack = shiftButton.DownBack;
        }
        private void PassKey_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        private void PassKey_Load(object sender, EventArgs e)
        {
            // Moves the form to the coordinates given to the constructor.
            base.Location = new Point(left, top);
        }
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
