/*
 * Shows a skinned modal message box built from a MessageBoxArgs. ShowMessageBoxDialog stores the
 * arguments, and DoShowBoxForm then picks an owner window. It runs the layout steps in a fixed
 * order: create the buttons, place the icon, measure the text against the icon and the first
 * button's height, then size the form and place the buttons from both rectangles. The paint
 * handler draws a white gradient, the icon and the text into the stored rectangles. Clicking a
 * button sets DialogResult and closes the form, and Ctrl+C copies the caption and text to the
 * clipboard.
 */
using Localization;
using CCWin.SkinClass;
using CCWin.SkinControl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CCWin
{
    public class MessageBoxForm : TalteNiaMain
    {
        /// <summary>
        /// Every Initialize step and the paint handler read this through Message, so it has to be
        /// set by ShowMessageBoxDialog before layout or painting happens.
        /// </summary>
        private MessageBoxArgs m_MessageArgs;
        /// <summary>
        /// Computed in InitializeMessageIconRectangle. Its size is zero when there is no icon, but
        /// its X and Y are still used, and Y becomes the text top.
        /// </summary>
        private Rectangle m_IconRectangle;
        /// <summary>
        /// Measured in InitializeMessageRectangle, then shifted in InitializeButtons. Without an
        /// icon it is centred horizontally; with a taller icon it is centred vertically against the
        /// icon.
        /// </summary>
        private Rectangle m_TextRectangle;
        /// <summary>
        /// Holds the same array as m_skinButtons, typed as Button, for the layout code.
        /// </summary>
        private Button[] m_buttons;
        private SkinButton[] m_skinButtons;
        public MessageBoxForm()
        {
            InitializeComponent();
        }
        protected MessageBoxArgs Message
        {
            get { return m_MessageArgs; }
        }
        protected Rectangle MessageRect
        {
            get { return m_TextRectangle; }
        }
        protected Rectangle IconRect
        {
            get { return m_IconRectangle; }
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }
        /// <summary>
        /// Returns whatever DoShowDialog returns, which is the form's DialogResult once the modal
        /// loop ends.
        /// </summary>
        public DialogResult ShowMessageBoxDialog(MessageBoxArgs message)
        {
            this.m_MessageArgs = message;
            return DoShowBoxForm();
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Ctrl+C arrives as character 3. KeyPreview is set in InitializeComponent, so the form
            // sees the key even while a button has focus. The clipboard gets the caption, a blank
            // line, then the text, and passing true keeps the data after the application exits.
            if (e.KeyChar == '\u0003')
            {
                e.Handled = true;
                Clipboard.SetDataObject(m_MessageArgs.Caption + Environment.NewLine + Environment.NewLine + m_MessageArgs.Text, true);
            }

            base.OnKeyPress(e);
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (this.Visible && !base.ContainsFocus)
            {
                //防止MessageBox弹出后看不到
                base.Activate();
            }
        }
        private void form_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // The gradient is painted first so the icon and text land on top of it. The icon is
            // drawn even when the text is empty.
            DrawAlphaPart(this, graphics);
            if (this.Message.Icon != null)
            {
                graphics.DrawIcon(this.Message.Icon, this.m_IconRectangle);
            }
            if (string.IsNullOrEmpty(this.Message.Text))
            {
                return;
            }
            // These are the same flags used for measuring in InitializeMessageRectangle, so the
            // drawn text wraps exactly as measured. EndEllipsis marks text cut off by the height
            // cap.
            TextFormatFlags flags = TextFormatFlags.ExternalLeading | TextFormatFlags.WordBreak | TextFormatFlags.HidePrefix | TextFormatFlags.EndEllipsis;
            TextRenderer.DrawText(graphics, this.Message.Text, this.Font, this.m_TextRectangle, this.ForeColor, flags);
        }
        public void DrawAlphaPart(Form form, Graphics g)
        {
            // Sets three colour stops over the area above a 35 px bottom strip: transparent white
            // at the top, alpha 225 at 38 %, and alpha 240 at the bottom. For a 158 px tall form
            // the gradient covers y 0 to 123, and the middle stop sits near y 47.
            Color[] colors = new Color[3];
            colors[0] = Color.FromArgb(0, Color.White);
            colors[1] = Color.FromArgb(225, Color.White);
            colors[2] = Color.FromArgb(240, Color.White);
            float[] positions = new float[3];
            positions[1] = 0.38f;
            positions[2] = 1f;
            ColorBlend blend = new ColorBlend(3);
            blend.Colors = colors;
            blend.Positions = positions;
            int bottomHeight = 35;
            RectangleF rect = new RectangleF(0f, 0f, form.Width, form.Height - bottomHeight);
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.White, Color.Black, LinearGradientMode.Vertical))
            {
                brush.InterpolationColors = blend;
                g.FillRectangle(brush, rect);
            }
            // Draws a thin white separator where the bottom strip begins.
            using (Pen pen = new Pen(Color.FromArgb(255, Color.White), 0.1f))
            {
                g.DrawLine(pen, new Point(0, form.Height - bottomHeight), new Point(form.Width, form.Height - bottomHeight));
            }
            // Fills the bottom strip with alpha-205 white, starting one pixel below the separator.
            using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(205, Color.White)))
            {
                g.FillRectangle(solidBrush, new Rectangle(0, (form.Height - bottomHeight) + 1, form.Width, (form.Height - bottomHeight) + 1));
            }
        }
        /// <summary>
        /// Virtual so a subclass can change how the dialog is shown. The base version returns the
        /// DialogResult set by CloseWindow, or by the form's Cancel/Accept button handling.
        /// </summary>
        protected virtual DialogResult DoShowDialog(IWin32Window owner)
        {
            base.ShowDialog(owner);
            return base.DialogResult;
        }
        private DialogResult DoShowBoxForm()
        {
            this.Text = this.Message.Caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            // An explicit owner wins. Otherwise the active form is used, but only when it belongs
            // to the calling thread (InvokeRequired is false).
            IWin32Window window = this.Message.Owner;
            if (window == null)
            {
                Form activeForm = Form.ActiveForm;
                if (activeForm != null && !activeForm.InvokeRequired)
                {
                    window = activeForm;
                }
            }
            if (window != null)
            {
                // A Control owner is dropped if it is hidden, or if its form is hidden, minimized,
                // or lies wholly off the left or top edge (Right or Bottom at most 0). An
                // IWin32Window that is not a Control is kept as is.
                Control control = window as Control;
                if (control != null)
                {
                    if (control.Visible)
                    {
                        Form form = control.FindForm();
                        if (form != null && (!form.Visible || form.WindowState == FormWindowState.Minimized || form.Right <= 0 || form.Bottom <= 0))
                        {
                            window = null;
                        }
                    }
                    else
                    {
                        window = null;
                    }
                }
            }
            // With an owner, the box centres on it and stays out of the taskbar. Without one, it
            // centres on the screen and gets its own taskbar entry.
            if (window != null)
            {
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                this.ShowInTaskbar = true;
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            // The order is required: the text rectangle reads the icon rectangle and
            // m_buttons[0].Height, and button layout reads both rectangles.
            this.InitializeMessage();
            this.InitializeMessageIconRectangle();
            this.InitializeMessageRectangle();
            this.InitializeButtons();
            Form ownerForm = window as Form;
            if (ownerForm != null && ownerForm.TopMost)
            {
                this.TopMost = true;
            }
            return DoShowDialog(window);
        }
        private void InitializeMessage()
        {
            MessageBoxButtons buttons = this.Message.Buttons;
            MessageBoxDefaultButton button = this.Message.DefaultButton;
            // In every layout the last button becomes CancelButton, so Escape gives Cancel, No,
            // Ignore, or OK for a lone OK button.
            this.m_skinButtons = null;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    this.m_skinButtons = new SkinButton[] { GetSkinButton((string)MessageBoxButtonTexts.Ok, DialogResult.OK), GetSkinButton((string)MessageBoxButtonTexts.Cancel, DialogResult.Cancel) };
                    base.CancelButton = this.m_skinButtons[1];
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    this.m_skinButtons = new SkinButton[] { GetSkinButton((string)MessageBoxButtonTexts.Abort, DialogResult.Abort), GetSkinButton((string)MessageBoxButtonTexts.Retry, DialogResult.Retry), GetSkinButton((string)MessageBoxButtonTexts.Ignore, DialogResult.Ignore) };
                    base.CancelButton = this.m_skinButtons[2];
                    break;
                case MessageBoxButtons.YesNoCancel:
                    this.m_skinButtons = new SkinButton[] { GetSkinButton((string)MessageBoxButtonTexts.Yes, DialogResult.Yes), GetSkinButton((string)MessageBoxButtonTexts.No, DialogResult.No), GetSkinButton((string)MessageBoxButtonTexts.Cancel, DialogResult.Cancel) };
                    base.CancelButton = this.m_skinButtons[2];
                    break;
                case MessageBoxButtons.YesNo:
                    this.m_skinButtons = new SkinButton[] { GetSkinButton((string)MessageBoxButtonTexts.Yes, DialogResult.Yes), GetSkinButton((string)MessageBoxButtonTexts.No, DialogResult.No) };
                    base.CancelButton = this.m_skinButtons[1];
                    break;
                case MessageBoxButtons.RetryCancel:
                    this.m_skinButtons = new SkinButton[] { GetSkinButton((string)MessageBoxButtonTexts.Retry, DialogResult.Retry), GetSkinButton((string)MessageBoxButtonTexts.Cancel, DialogResult.Cancel) };
                    base.CancelButton = this.m_skinButtons[1];
                    break;
                case MessageBoxButtons.OK:
                default:
                    this.m_skinButtons = new SkinButton[] { GetSkinButton((string)MessageBoxButtonTexts.Ok, DialogResult.OK) };
                    base.CancelButton = this.m_skinButtons[0];
                    break;
            }
            // Button2 and Button3 are only honoured when that many buttons exist. For example,
            // YesNo with Button3 assigns no AcceptButton here.
            switch (button)
            {
                case MessageBoxDefaultButton.Button1:
                    base.AcceptButton = this.m_skinButtons[0];
                    break;
                case MessageBoxDefaultButton.Button2:
                    if (this.m_skinButtons.Length > 1)
                    {
                        base.AcceptButton = this.m_skinButtons[1];
                    }
                    break;
                case MessageBoxDefaultButton.Button3:
                    if (this.m_skinButtons.Length > 2)
                    {
                        base.AcceptButton = this.m_skinButtons[2];
                    }
                    break;
            }
            this.m_buttons = this.m_skinButtons;
        }
        /// <summary>
        /// BackColor is already set in InitializeComponent, before any buttons exist, hence the
        /// null check. Afterwards, buttons are recoloured from BorderColor at alpha 200.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (this.m_skinButtons != null)
            {
                foreach (SkinButton button in this.m_skinButtons)
                {
                    button.BaseColor = Color.FromArgb(200, this.BorderColor);
                }
            }
        }
        /// <summary>
        /// Makes a 60×26 button and adds it to Controls so it shows up. Its position is set later
        /// in InitializeButtons.
        /// </summary>
        private SkinButton GetSkinButton(string btnText, DialogResult dr)
        {
            SkinButton button = new SkinButton();
            button.Size = new Size(60, 0x1a);
            button.Text = btnText;
            button.RoundStyle = RoundStyle.None;
            button.ForeColorSuit = true;
            button.BaseColor = Color.FromArgb(100, 0xc0, 0xc0, 0xff);
            button.InheritColor = false;
            button.DialogResult = dr;
            button.UseVisualStyleBackColor = false;
            button.Click += new EventHandler(this.CloseWindow);
            this.Controls.Add(button);
            return button;
        }
        private void CloseWindow(object sender, EventArgs e)
        {
            // Only buttons made by GetSkinButton are wired to this handler, so the cast to Button
            // holds.
            base.DialogResult = ((Button)sender).DialogResult;
            base.Close();
        }
        private void InitializeMessageIconRectangle()
        {
            // The icon sits 12 px inside the left padding and 12 px below the caption area.
            int x = base.BorderPadding.Left + 12;
            int y = base.BorderPadding.Top + base.CaptionHeight + 12;
            if (this.Message.Icon != null)
            {
                this.m_IconRectangle = new Rectangle(x, y, this.Message.Icon.Width, this.Message.Icon.Height);
            }
            else
            {
                this.m_IconRectangle = new Rectangle(x, y, 0, 0);
            }
        }
        private void InitializeMessageRectangle()
        {
            // The text top lines up with the icon top. Its left edge is 12 px right of the icon,
            // or at the icon's X when there is no icon.
            int top = this.m_IconRectangle.Y;
            int left;
            if (this.Message.Icon != null)
            {
                left = this.m_IconRectangle.Right + 12;
            }
            else
            {
                left = base.BorderPadding.Left + 12;
            }
            Rectangle workingArea = SystemInformation.WorkingArea;
            Size maximumClientSize = this.MaximumSizeFromMaximinClientSize();
            Size maximumSize = maximumClientSize;
            // If no maximum client width is set, the limit is two thirds of the working area. From
            // that come the horizontal padding, a 12 px margin and the left offset, with a floor
            // of 10. Height is unbounded so measuring returns the full wrapped height. For
            // example, 1920 wide gives 1280, and with padding 10 and left 60 the result is 1198.
            if (maximumSize.Width <= 0)
            {
                maximumSize.Width = workingArea.Width / 3 * 2;
            }
            maximumSize.Width -= base.BorderPadding.Horizontal + 12 + left;
            maximumSize.Height = int.MaxValue;
            if (maximumSize.Width < 10)
            {
                maximumSize.Width = 10;
            }
            TextFormatFlags flags = TextFormatFlags.HidePrefix | TextFormatFlags.WordBreak | TextFormatFlags.ExternalLeading | TextFormatFlags.EndEllipsis;
            SizeF textSize = TextRenderer.MeasureText(this.Message.Text, this.Font, maximumSize, flags);
            int width = (int)Math.Ceiling(textSize.Width);
            // Caps the text height at the maximum client height (or the working-area height),
            // minus padding, caption, top, margin and one button's height, with a floor of 10.
            // Taller text is cut off and ends with an ellipsis when painted.
            int maxHeight = maximumClientSize.Height;
            if (maxHeight <= 0)
            {
                maxHeight = workingArea.Height;
            }
            maxHeight -= base.BorderPadding.Vertical + base.CaptionHeight + top + 12 + this.m_buttons[0].Height;
            if (maxHeight < 10)
            {
                maxHeight = 10;
            }
            int height = (int)Math.Ceiling(textSize.Height);
            if (height > maxHeight)
            {
                height = maxHeight;
            }
            this.m_TextRectangle = new Rectangle(left, top, width, height);
        }
        private void InitializeButtons()
        {
            // Sums the button widths with 12 px gaps between them. Two 60 px buttons give 60 + 12
            // + 60 = 132.
            int buttonsWidth = 0;
            Button[] buttonArray = this.m_buttons;
            for (int i = 0; i < buttonArray.Length; i++)
            {
                SkinButton button = (SkinButton)buttonArray[i];
                if (buttonsWidth != 0)
                {
                    buttonsWidth += 12;
                }
                buttonsWidth += button.Width;
            }
            // Buttons start 12 px below whichever ends lower, the text or the icon.
            int buttonTop = this.m_TextRectangle.Bottom + 12;
            if (this.Message.Icon != null && this.m_IconRectangle.Bottom + 12 > buttonTop)
            {
                buttonTop = this.m_IconRectangle.Bottom + 12;
            }
            // The width is the largest of: the minimum client width (or the system minimum window
            // width), text right edge plus 12, buttons plus 24, and the caption text width plus
            // the caption buttons' width, capped at two thirds of the working area.
            Size minimumSize = this.MinimumSizeFromMiniminClientSize();
            int width = minimumSize.Width;
            if (width == 0)
            {
                width = SystemInformation.MinimumWindowSize.Width;
            }
            if (width < this.m_TextRectangle.Right + 12)
            {
                width = this.m_TextRectangle.Right + 12;
            }
            if (width < buttonsWidth + 12 + 12)
            {
                width = buttonsWidth + 12 + 12;
            }
            Rectangle workingArea = SystemInformation.WorkingArea;
            int maxWidth = workingArea.Width / 3 * 2;
            Size captionSize = TextRenderer.MeasureText(this.Text, this.CaptionFont, new Size(maxWidth, this.CaptionHeight), TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            int captionWidth = Math.Min(maxWidth, captionSize.Width + this.AllButtonWidth(false));
            if (width < captionWidth)
            {
                width = captionWidth;
            }
            // If the computed height is below the minimum, the form grows and buttonTop is
            // recomputed so the buttons stay at the bottom.
            this.Width = width + this.BorderPadding.Right;
            this.Height = buttonTop + this.m_buttons[0].Height + this.BorderPadding.Bottom + 3;
            if (this.Height < minimumSize.Height)
            {
                this.Height = minimumSize.Height;
                buttonTop = this.Height - this.m_buttons[0].Height - this.BorderPadding.Bottom - 3;
            }
            // Centres the button row within DisplayRectangle and shifts it 2 px down. A display
            // width of 250 with 132 px of buttons starts the row 59 px past the left padding.
            int buttonLeft = this.BorderPadding.Left + (this.DisplayRectangle.Width - buttonsWidth) / 2;
            for (int i = 0; i < this.m_buttons.Length; i++)
            {
                this.m_buttons[i].Location = new Point(buttonLeft, buttonTop + 2);
                buttonLeft += this.m_buttons[i].Width + 12;
            }
            // Without an icon, the text moves right by half the spare width. With an icon taller
            // than the text, the text moves down by half the difference, so a 32 px icon and 16 px
            // text give an 8 px shift.
            if (this.Message.Icon == null)
            {
                this.m_TextRectangle.Offset((width - (this.m_TextRectangle.Right + 12)) / 2, 0);
            }
            else if (this.m_TextRectangle.Height < this.m_IconRectangle.Height)
            {
                this.m_TextRectangle.Offset(0, (this.m_IconRectangle.Height - this.m_TextRectangle.Height) / 2);
            }
        }
        /// <summary>
        /// Loads skin images from resources, sets a fixed starting size, turns on KeyPreview for
        /// the Ctrl+C handler, defaults TopMost to true and hooks up the paint handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageBoxForm));
            this.SuspendLayout();
            base.Back = (Image)resources.GetObject("Back");
            this.BackColor = Color.FromArgb(97, 0x9f, 0xd7);
            this.BackLayout = false;
            base.BorderPalace = (Image)resources.GetObject("BorderPalace");
            base.CanResize = false;
            this.ClientSize = new Size(250, 158);
            this.CloseBoxSize = new Size(0x27, 20);
            base.CloseDownBack = (Image)resources.GetObject("CloseDownBack");
            base.CloseMouseBack = (Image)resources.GetObject("CloseMouseBack");
            base.CloseNormlBack = (Image)resources.GetObject("CloseNormlBack");
            this.ControlBoxOffset = new Point(0, -1);
            this.DropBack = false;
            this.ForeColor = Color.Black;
            this.InheritBack = true;
            this.InheritTheme = true;
            this.KeyPreview = true;
            this.MaxDownBack = (Image)resources.GetObject((string)GetResourceString(2452));
            base.MaxMouseBack = (Image)resources.GetObject("MaxMouseBack");
            base.MaxNormlBack = (Image)resources.GetObject("MaxNormlBack");
            this.MaxSize = new Size(0x1c, 20);
            this.MiniDownBack = (Image)resources.GetObject("MiniDownBack");
            this.MiniMouseBack = (Image)resources.GetObject((string)GetResourceString(3430));
            this.MiniNormlBack = (Image)resources.GetObject("MiniNormlBack");
            this.MiniSize = new Size(0x1c, 20);
            this.Name = "MessageBoxForm";
            this.RestoreDownBack = (Image)resources.GetObject("RestoreDownBack");
            this.RestoreMouseBack = (Image)resources.GetObject("RestoreMouseBack");
            this.RestoreNormlBack = (Image)resources.GetObject("RestoreNormlBack");
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.TitleSuitColor = true;
            this.TopMost = true;
            this.Paint += new PaintEventHandler(this.form_Paint);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Returns the lookup result as object; the callers cast it to string to use it as a
        /// resource name.
        /// </summary>
        private static object GetResourceString(int id)
        {
            return Localization.ResourceLookup.GetString(id);
        }
    }
}
