using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        private RichTextBox captureTextBox;
        private bool captureCursor;
        private bool fromClipBoard;
        private MouseHook mouseHook;
        private List<Bitmap> bitmapHistory;
        private bool isSelecting;
        private Point lastMousePoint;
        private Point anchorPoint;
        private Bitmap sourceImage;
        private Bitmap baseLayer;
        private IContainer components;
        private Panel toolPanel;
        private ToolButton selectButton;
        private ToolButton rectangleButton;
        private ToolButton copyButton;
        private ToolButton textButton;
        private ToolButton ellipseButton;
        private ToolButton penSizeButton;
        private ToolButton colorButton;
        private ToolButton saveImageButton;
        private ToolButton saveButton;
        private PictureBox previewBox;
        private PictureBox cursorBox;
        private ImageProcessBox imageBox;
        private Panel colorPanel;
        private ColorBox colorBox;
        private ToolButton fillButton;
        private ToolButton eraserButton;
        private ToolButton brushButton;
        private TextBox fontSizeBox;
        private Timer refreshTimer;
        private ToolButton pinButton;

        public FrmCapture()
        {
            this.InitializeComponent();
            base.FormBorderStyle = FormBorderStyle.None;
            base.Location = new Point(0, 0);
            base.ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            base.TopMost = true;
            base.ShowInTaskbar = false;
            this.mouseHook = new MouseHook();
            base.FormClosing += new FormClosingEventHandler(this.OnFormClosingReleaseHook);
            this.imageBox.Click += new EventHandler(this.OnLoadSetDefaultCursor);
            this.bitmapHistory = new List<Bitmap>();
        }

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
            this.imageBox.Click += new EventHandler(this.OnShownSetDefaultCursor);
            this.bitmapHistory = new List<Bitmap>();
        }

        private void ReleaseLayers()
        {
            if (this.sourceImage != null)
            {
                this.sourceImage.Dispose();
            }
            if (this.baseLayer != null)
            {
                this.baseLayer.Dispose();
            }
            foreach (Bitmap bitmap in this.bitmapHistory)
            {
                bitmap.Dispose();
            }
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

        private void InitializeToolEvents()
        {
            this.toolPanel.Visible = false;
            this.colorPanel.Visible = false;
            this.toolPanel.BackColor = Color.White;
            this.colorPanel.BackColor = Color.White;
            this.toolPanel.Height = this.penSizeButton.Bottom + 3;
            this.toolPanel.Width = this.penSizeButton.Right + 3;
            this.colorPanel.Height = this.colorBox.Height;
            this.toolPanel.Paint += new PaintEventHandler(this.PaintPreviewPanelBorder);
            this.colorPanel.Paint += new PaintEventHandler(this.PaintOverlayPanelBorder);
            this.rectangleButton.Click += new EventHandler(this.OnToolButtonClick);
            this.selectButton.Click += new EventHandler(this.OnToolButtonClick);
            this.copyButton.Click += new EventHandler(this.OnToolButtonClick);
            this.textButton.Click += new EventHandler(this.OnToolButtonClick);
            this.ellipseButton.Click += new EventHandler(this.OnToolButtonClick);
            this.colorButton.Click += new EventHandler(this.OnCancelButtonClick);
            this.fontSizeBox.BorderStyle = BorderStyle.None;
            this.fontSizeBox.Visible = false;
            this.fontSizeBox.ForeColor = Color.Red;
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

        private void OnTimerTick(object sender, EventArgs e)
        {
            this.InitializeToolEvents();
            this.imageBox.BaseImage = ComposeScreenshot(this.captureCursor, this.fromClipBoard);
            this.mouseHook.SetHook();
            this.mouseHook.MHookEvent += new MouseHook.MHookEventHandler(this.OnMouseHook);
            this.imageBox.CanReset = false;
            base.Invoke(new MethodInvoker(this.DisableForm));
            this.refreshTimer.Interval = 500;
            this.refreshTimer.Enabled = true;
            this.LocateCaptureWindow();
        }

        private void OnMouseHook(object sender, MHookEventArgs e)
        {
            if (!base.IsDisposed)
            {
                this.imageBox.SetInfoPoint(Control.MousePosition.X, Control.MousePosition.Y);
            }
            if (e.ButtonStatus == ButtonStatus.LeftDown || e.ButtonStatus == ButtonStatus.RightDown)
            {
                base.Enabled = true;
                this.imageBox.CanReset = true;
            }
            if (e.ButtonStatus == ButtonStatus.RightUp && !this.imageBox.IsDrawed)
            {
                base.Invoke(new MethodInvoker(this.OnCancelAction));
            }
            if (!base.IsDisposed)
            {
                this.LocateCaptureWindow();
            }
        }

        private void OnToolButtonClick(object sender, EventArgs e)
        {
            this.colorPanel.Visible = ((ToolButton)sender).IsSelected;
            this.imageBox.IsDrawOperationDot = !this.AnyButtonChecked();
            this.LayoutToolbar();
        }

        private void OnImageMouseMove(object sender, MouseEventArgs e)
        {
            if (this.imageBox.Cursor != Cursors.SizeAll && this.imageBox.Cursor != Cursors.Default)
            {
                this.toolPanel.Visible = false;
            }
            if (e.Button == MouseButtons.Left && this.imageBox.IsDrawed && this.AnyButtonChecked())
            {
                Rectangle rectangle = this.imageBox.SelectedRectangle;
                if (rectangle.Contains(e.Location))
                {
                    if (this.ellipseButton.IsSelected)
                    {
                        this.UpdateFontSize(sender, e);
                        this.fontSizeBox.Location = e.Location;
                        this.fontSizeBox.Visible = true;
                        this.fontSizeBox.Focus();
                        return;
                    }
                    this.isSelecting = true;
                    Cursor.Clip = this.imageBox.SelectedRectangle;
                }
            }
            this.lastMousePoint = e.Location;
        }
    }
}
