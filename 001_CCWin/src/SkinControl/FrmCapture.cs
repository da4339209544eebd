/*
 * Runs a full-screen, borderless, topmost capture overlay over the primary screen. On load it
 * builds a screenshot for the image box, installs a global mouse hook and starts a 500 ms timer.
 * Each hook event passes the cursor position to the image box and re-enables the form on any
 * button press. A right-button release with no region drawn cancels the capture. Tool buttons
 * switch the image box between editing the region and drawing. A left press inside the selected
 * region either opens the text box or starts a stroke clipped to that region.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// Set only by the constructor that takes a RichTextBox; the parameterless constructor
        /// leaves it null.
        /// </summary>
        private RichTextBox captureTextBox;
        /// <summary>
        /// OnFormLoad passes this and fromClipBoard to ComposeScreenshot, so both must be set
        /// through their properties before the form loads.
        /// </summary>
        private bool captureCursor;
        private bool fromClipBoard;
        private MouseHook mouseHook;
        /// <summary>
        /// ReleaseLayers disposes and then clears these bitmaps, so the form owns every bitmap
        /// added here.
        /// </summary>
        private List<Bitmap> bitmapHistory;
        /// <summary>
        /// Set to true only when a left press inside the selected region begins a non-text tool
        /// action.
        /// </summary>
        private bool isDrawing;
        /// <summary>
        /// Updated on every mouse press except one that opens the text box, because that branch
        /// returns early.
        /// </summary>
        private Point lastMousePoint;
        private Point anchorPoint;
        private Bitmap sourceImage;
        private Bitmap strokeLayer;
        private IContainer components;
        private Panel toolPanel;
        private ToolButton ellipseButton;
        private ToolButton rectangleButton;
        private ToolButton arrowButton;
        private ToolButton penButton;
        private ToolButton textButton;
        private ToolButton finishButton;
        private ToolButton cancelButton;
        private ToolButton saveImageButton;
        private ToolButton undoButton;
        private PictureBox toolsSeparatorBox;
        private PictureBox closeSeparatorBox;
        private ImageProcessBox imageBox;
        private Panel colorPanel;
        private ColorBox colorBox;
        private ToolButton smallSizeButton;
        private ToolButton largeSizeButton;
        private ToolButton mediumSizeButton;
        private TextBox textInputBox;
        private Timer refreshTimer;
        private ToolButton pinButton;

        /// <summary>
        /// The client area equals the primary screen's bounds at (0,0), so a 1920×1080 primary
        /// screen gives a 1920×1080 window with no border; other monitors are not covered.
        /// </summary>
        public FrmCapture()
        {
            this.InitializeComponent();
            base.FormBorderStyle = FormBorderStyle.None;
            base.Location = new Point(0, 0);
            base.ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            base.TopMost = true;
            base.ShowInTaskbar = false;
            // Created here but not installed until OnFormLoad calls SetHook.
            this.mouseHook = new MouseHook();
            base.FormClosing += new FormClosingEventHandler(this.OnFormClosingReleaseHook);
            this.imageBox.Click += new EventHandler(this.OnImageClickSetDefaultCursor);
            this.bitmapHistory = new List<Bitmap>();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but it also keeps RCTxt in captureTextBox.
        /// </summary>
        public FrmCapture(RichTextBox RCTxt)
        {
            this.InitializeComponent();
            this.captureTextBox = RCTxt;
            base.FormBorderStyle = FormBorderStyle.None;
            base.Location = new Point(0, 0);
            base.ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            base.TopMost = true;
            base.ShowInTaskbar = false;
            this.mouseHook = new MouseHook();
            base.FormClosing += new FormClosingEventHandler(this.OnFormClosingUnhook);
            this.imageBox.Click += new EventHandler(this.OnImageClickResetCursor);
            this.bitmapHistory = new List<Bitmap>();
        }

        /// <summary>
        /// Disposes the source and stroke bitmaps, every history bitmap and the image box itself,
        /// so the image box can't be used after this runs.
        /// </summary>
        private void ReleaseLayers()
        {
            if (this.sourceImage != null)
            {
                this.sourceImage.Dispose();
            }
            if (this.strokeLayer != null)
            {
                this.strokeLayer.Dispose();
            }
            foreach (Bitmap bitmap in this.bitmapHistory)
            {
                bitmap.Dispose();
            }
            // Emptying the list after disposal keeps it from holding bitmaps that are already
            // disposed.
            this.bitmapHistory.Clear();
            this.imageBox.Dispose();
            GC.Collect();
        }

        public bool IsCaptureCursor
        {
            get
            {
                return this.captureCursor;
            }
            set
            {
                this.captureCursor = value;
            }
        }

        public bool IsFromClipBoard
        {
            get
            {
                return this.fromClipBoard;
            }
            set
            {
                this.fromClipBoard = value;
            }
        }

        /// <summary>
        /// This and the next two properties forward to the image box and add no state of their own.
        /// </summary>
        public bool ImgProcessBoxIsShowInfo
        {
            get
            {
                return this.imageBox.IsShowInfo;
            }
            set
            {
                this.imageBox.IsShowInfo = value;
            }
        }

        public Color ImgProcessBoxDotColor
        {
            get
            {
                return this.imageBox.DotColor;
            }
            set
            {
                this.imageBox.DotColor = value;
            }
        }

        public Color ImgProcessBoxLineColor
        {
            get
            {
                return this.imageBox.LineColor;
            }
            set
            {
                this.imageBox.LineColor = value;
            }
        }

        /// <summary>
        /// The tool panel fits the finish button plus a 3 px margin: a button with Right 200 and
        /// Bottom 30 gives a 203×33 panel. The five drawing tools share OnToolButtonClick, while
        /// cancel has its own handler. Both panels start hidden.
        /// </summary>
        private void InitializeToolEvents()
        {
            this.toolPanel.Visible = false;
            this.colorPanel.Visible = false;
            this.toolPanel.BackColor = Color.White;
            this.colorPanel.BackColor = Color.White;
            this.toolPanel.Height = this.finishButton.Bottom + 3;
            this.toolPanel.Width = this.finishButton.Right + 3;
            this.colorPanel.Height = this.colorBox.Height;
            this.toolPanel.Paint += new PaintEventHandler(this.PaintToolPanelBorder);
            this.colorPanel.Paint += new PaintEventHandler(this.PaintColorPanelBorder);
            this.rectangleButton.Click += new EventHandler(this.OnToolButtonClick);
            this.ellipseButton.Click += new EventHandler(this.OnToolButtonClick);
            this.arrowButton.Click += new EventHandler(this.OnToolButtonClick);
            this.penButton.Click += new EventHandler(this.OnToolButtonClick);
            this.textButton.Click += new EventHandler(this.OnToolButtonClick);
            this.cancelButton.Click += new EventHandler(this.OnCancelButtonClick);
            this.textInputBox.BorderStyle = BorderStyle.None;
            this.textInputBox.Visible = false;
            this.textInputBox.ForeColor = Color.Red;
            this.colorBox.ColorChanged += new ColorBox.ColorChangedHandler(this.OnColorChangedUpdateText);
        }

        public Bitmap BmpLayerCurrent
        {
            get
            {
                return this.sourceImage;
            }
            set
            {
                this.sourceImage = value;
            }
        }

        /// <summary>
        /// Wires the tool events before the base image is set, and installs the hook before
        /// subscribing to it. CanReset stays false until the hook reports a button press.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            this.InitializeToolEvents();
            this.imageBox.BaseImage = ComposeScreenshot(this.captureCursor, this.fromClipBoard);
            this.mouseHook.SetHook();
            this.mouseHook.MHookEvent += new MouseHook.MHookEventHandler(this.OnMouseHook);
            this.imageBox.CanReset = false;
            // When called on the form's own thread, Invoke runs DisableForm synchronously before
            // the timer starts.
            base.Invoke(new MethodInvoker(this.DisableForm));
            this.refreshTimer.Interval = 500;
            this.refreshTimer.Enabled = true;
            this.LocateCaptureWindow();
        }

        /// <summary>
        /// Each hook event refreshes the image box's info point from the global cursor position.
        /// The IsDisposed checks keep events that arrive after disposal from touching controls.
        /// </summary>
        private void OnMouseHook(object sender, MHookEventArgs e)
        {
            if (!base.IsDisposed)
            {
                this.imageBox.SetInfoPoint(Control.MousePosition.X, Control.MousePosition.Y);
            }
            // A left or right press sets Enabled to true and lets the image box reset its
            // selection.
            if (e.ButtonStatus == ButtonStatus.LeftDown || e.ButtonStatus == ButtonStatus.RightDown)
            {
                base.Enabled = true;
                this.imageBox.CanReset = true;
            }
            // Cancels only when no region is drawn yet; a right release after drawing does not
            // cancel.
            if (e.ButtonStatus == ButtonStatus.RightUp && !this.imageBox.IsDrawed)
            {
                base.Invoke(new MethodInvoker(this.OnCancelAction));
            }
            if (!base.IsDisposed)
            {
                this.LocateCaptureWindow();
            }
        }

        /// <summary>
        /// The color panel follows the clicked button's selected state. IsDrawOperationDot is true
        /// only when no tool button is checked, which returns the image box to region editing.
        /// </summary>
        private void OnToolButtonClick(object sender, EventArgs e)
        {
            this.colorPanel.Visible = ((ToolButton)sender).IsSelected;
            this.imageBox.IsDrawOperationDot = !this.AnyButtonChecked();
            this.LayoutToolbar();
        }

        private void OnImageMouseDown(object sender, MouseEventArgs e)
        {
            // The toolbar is hidden for any image-box cursor other than SizeAll or Default.
            if (this.imageBox.Cursor != Cursors.SizeAll && this.imageBox.Cursor != Cursors.Default)
            {
                this.toolPanel.Visible = false;
            }
            // Drawing starts only on a left press after a region exists and while some tool is
            // checked.
            if (e.Button == MouseButtons.Left && this.imageBox.IsDrawed && this.AnyButtonChecked())
            {
                if (this.imageBox.SelectedRectangle.Contains(e.Location))
                {
                    // The text tool opens the input box at the click point and returns, so
                    // isDrawing stays false and lastMousePoint keeps its old value.
                    if (this.textButton.IsSelected)
                    {
                        this.UpdateFontSize(sender, e);
                        this.textInputBox.Location = e.Location;
                        this.textInputBox.Visible = true;
                        this.textInputBox.Focus();
                        return;
                    }
                    this.isDrawing = true;
                    // Cursor.Clip uses screen coordinates; here it confines the pointer to the
                    // selected rectangle until the clip is reset.
                    Cursor.Clip = this.imageBox.SelectedRectangle;
                }
            }
            this.lastMousePoint = e.Location;
        }
    }
}
