using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms.Design;
namespace CCWin.SkinControl
{
    #region 截屏窗体

    /// <summary>
    /// 截屏窗体
    /// </summary>
    public partial class FrmCapture : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolPanel = new Panel();
            this.cursorBox = new PictureBox();
            this.previewBox = new PictureBox();
            this.colorPanel = new Panel();
            this.fontSizeBox = new TextBox();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.fillButton = new ToolButton();
            this.eraserButton = new ToolButton();
            this.brushButton = new ToolButton();
            this.colorBox = new ColorBox();
            this.pinButton = new ToolButton();
            this.penSizeButton = new ToolButton();
            this.colorButton = new ToolButton();
            this.saveImageButton = new ToolButton();
            this.saveButton = new ToolButton();
            this.ellipseButton = new ToolButton();
            this.textButton = new ToolButton();
            this.copyButton = new ToolButton();
            this.selectButton = new ToolButton();
            this.rectangleButton = new ToolButton();
            this.imageBox = new ImageProcessBox();
            this.toolPanel.SuspendLayout();
            ((ISupportInitialize)(this.cursorBox)).BeginInit();
            ((ISupportInitialize)(this.previewBox)).BeginInit();
            this.colorPanel.SuspendLayout();
            this.SuspendLayout();

            this.toolPanel.Controls.Add(this.pinButton);
            this.toolPanel.Controls.Add(this.cursorBox);
            this.toolPanel.Controls.Add(this.previewBox);
            this.toolPanel.Controls.Add(this.penSizeButton);
            this.toolPanel.Controls.Add(this.colorButton);
            this.toolPanel.Controls.Add(this.saveImageButton);
            this.toolPanel.Controls.Add(this.saveButton);
            this.toolPanel.Controls.Add(this.ellipseButton);
            this.toolPanel.Controls.Add(this.textButton);
            this.toolPanel.Controls.Add(this.copyButton);
            this.toolPanel.Controls.Add(this.selectButton);
            this.toolPanel.Controls.Add(this.rectangleButton);
            this.toolPanel.Location = new Point(12, 83);
            this.toolPanel.Name = GetString(4934);
            this.toolPanel.Size = new Size(321, 25);
            this.toolPanel.TabIndex = 1;

            this.cursorBox.Image = Properties.Resources.separator;
            this.cursorBox.Location = new Point(226, 5);
            this.cursorBox.Name = GetString(12016);
            this.cursorBox.Size = new Size(1, 17);
            this.cursorBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.cursorBox.TabIndex = 10;
            this.cursorBox.TabStop = false;

            this.previewBox.Image = Properties.Resources.separator;
            this.previewBox.Location = new Point(138, 6);
            this.previewBox.Name = GetString(12042);
            this.previewBox.Size = new Size(1, 17);
            this.previewBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.previewBox.TabIndex = 9;
            this.previewBox.TabStop = false;

            this.colorPanel.Controls.Add(this.fillButton);
            this.colorPanel.Controls.Add(this.eraserButton);
            this.colorPanel.Controls.Add(this.brushButton);
            this.colorPanel.Controls.Add(this.colorBox);
            this.colorPanel.Location = new Point(12, 114);
            this.colorPanel.Name = GetString(12068);
            this.colorPanel.Size = new Size(250, 32);
            this.colorPanel.TabIndex = 2;

            this.fontSizeBox.Location = new Point(12, 24);
            this.fontSizeBox.Multiline = true;
            this.fontSizeBox.Name = GetString(12084);
            this.fontSizeBox.Size = new Size(100, 19);
            this.fontSizeBox.TabIndex = 3;
            this.fontSizeBox.TextChanged += new EventHandler(this.AdjustFontSizeBoxWidth);
            this.fontSizeBox.FontChanged += new EventHandler(this.UpdateFontSize);
            this.fontSizeBox.Validating += new CancelEventHandler(this.DrawTextOverlay);

            this.refreshTimer.Tick += new EventHandler(this.AlignPreview);

            this.fillButton.BtnImage = Properties.Resources.fill;
            this.fillButton.IsSelected = true;
            this.fillButton.IsSelectedBtn = true;
            this.fillButton.IsSingleSelectedBtn = true;
            this.fillButton.Location = new Point(3, 6);
            this.fillButton.Name = GetString(12104);
            this.fillButton.Size = new Size(21, 21);
            this.fillButton.TabIndex = 4;

            this.eraserButton.BtnImage = Properties.Resources.eraser;
            this.eraserButton.IsSelected = false;
            this.eraserButton.IsSelectedBtn = true;
            this.eraserButton.IsSingleSelectedBtn = true;
            this.eraserButton.Location = new Point(57, 6);
            this.eraserButton.Name = GetString(12130);
            this.eraserButton.Size = new Size(21, 21);
            this.eraserButton.TabIndex = 3;

            this.brushButton.BtnImage = Properties.Resources.brush;
            this.brushButton.IsSelected = false;
            this.brushButton.IsSelectedBtn = true;
            this.brushButton.IsSingleSelectedBtn = true;
            this.brushButton.Location = new Point(30, 6);
            this.brushButton.Name = GetString(12156);
            this.brushButton.Size = new Size(21, 21);
            this.brushButton.TabIndex = 2;

            this.colorBox.Location = new Point(85, 0);
            this.colorBox.Name = GetString(12182);
            this.colorBox.Size = new Size(165, 35);
            this.colorBox.TabIndex = 0;
            this.colorBox.Text = GetString(12182);

            this.pinButton.BtnImage = Properties.Resources.pin;
            this.pinButton.IsSelected = false;
            this.pinButton.IsSelectedBtn = false;
            this.pinButton.IsSingleSelectedBtn = false;
            this.pinButton.Location = new Point(172, 3);
            this.pinButton.Name = GetString(12204);
            this.pinButton.Size = new Size(21, 21);
            this.pinButton.TabIndex = 11;
            this.pinButton.Click += new EventHandler(this.OpenEditorClick);

            this.penSizeButton.BtnImage = Properties.Resources.penSize;
            this.penSizeButton.IsSelected = false;
            this.penSizeButton.IsSelectedBtn = false;
            this.penSizeButton.IsSingleSelectedBtn = false;
            this.penSizeButton.Location = new Point(260, 3);
            this.penSizeButton.Name = GetString(12224);
            this.penSizeButton.Size = new Size(68, 21);
            this.penSizeButton.TabIndex = 8;
            this.penSizeButton.Text = GetString(12250);
            this.penSizeButton.Click += new EventHandler(this.CopyImageClick);

            this.colorButton.BtnImage = Properties.Resources.color;
            this.colorButton.IsSelected = false;
            this.colorButton.IsSelectedBtn = false;
            this.colorButton.IsSingleSelectedBtn = false;
            this.colorButton.Location = new Point(233, 3);
            this.colorButton.Name = GetString(12268);
            this.colorButton.Size = new Size(21, 21);
            this.colorButton.TabIndex = 7;

            this.saveImageButton.BtnImage = Properties.Resources.saveImage;
            this.saveImageButton.IsSelected = false;
            this.saveImageButton.IsSelectedBtn = false;
            this.saveImageButton.IsSingleSelectedBtn = false;
            this.saveImageButton.Location = new Point(199, 3);
            this.saveImageButton.Name = GetString(12292);
            this.saveImageButton.Size = new Size(21, 21);
            this.saveImageButton.TabIndex = 6;
            this.saveImageButton.Click += new EventHandler(this.SaveImageClick);

            this.saveButton.BtnImage = Properties.Resources.save;
            this.saveButton.IsSelected = false;
            this.saveButton.IsSelectedBtn = false;
            this.saveButton.IsSingleSelectedBtn = false;
            this.saveButton.Location = new Point(145, 3);
            this.saveButton.Name = GetString(12314);
            this.saveButton.Size = new Size(21, 21);
            this.saveButton.TabIndex = 5;
            this.saveButton.Click += new EventHandler(this.RefreshCanvas);

            this.ellipseButton.BtnImage = Properties.Resources.ellipse;
            this.ellipseButton.IsSelected = false;
            this.ellipseButton.IsSelectedBtn = true;
            this.ellipseButton.IsSingleSelectedBtn = false;
            this.ellipseButton.Location = new Point(111, 3);
            this.ellipseButton.Name = GetString(12340);
            this.ellipseButton.Size = new Size(21, 21);
            this.ellipseButton.TabIndex = 4;

            this.textButton.BtnImage = Properties.Resources.text;
            this.textButton.IsSelected = false;
            this.textButton.IsSelectedBtn = true;
            this.textButton.IsSingleSelectedBtn = false;
            this.textButton.Location = new Point(84, 3);
            this.textButton.Name = GetString(12362);
            this.textButton.Size = new Size(21, 21);
            this.textButton.TabIndex = 3;

            this.copyButton.BtnImage = Properties.Resources.copy;
            this.copyButton.IsSelected = false;
            this.copyButton.IsSelectedBtn = true;
            this.copyButton.IsSingleSelectedBtn = false;
            this.copyButton.Location = new Point(57, 3);
            this.copyButton.Name = GetString(12386);
            this.copyButton.Size = new Size(21, 21);
            this.copyButton.TabIndex = 2;

            this.selectButton.BtnImage = Properties.Resources.select;
            this.selectButton.IsSelected = false;
            this.selectButton.IsSelectedBtn = true;
            this.selectButton.IsSingleSelectedBtn = false;
            this.selectButton.Location = new Point(30, 3);
            this.selectButton.Name = GetString(12410);
            this.selectButton.Size = new Size(21, 21);
            this.selectButton.TabIndex = 1;

            this.rectangleButton.BtnImage = Properties.Resources.rectangle;
            this.rectangleButton.IsSelected = false;
            this.rectangleButton.IsSelectedBtn = true;
            this.rectangleButton.IsSingleSelectedBtn = false;
            this.rectangleButton.Location = new Point(3, 3);
            this.rectangleButton.Name = GetString(12438);
            this.rectangleButton.Size = new Size(21, 21);
            this.rectangleButton.TabIndex = 0;

            this.imageBox.BackColor = Color.Black;
            this.imageBox.BaseImage = null;
            this.imageBox.Cursor = Cursors.Default;
            this.imageBox.Dock = DockStyle.Fill;
            this.imageBox.DotColor = Color.Yellow;
            this.imageBox.Location = new Point(0, 0);
            this.imageBox.Name = GetString(12460);
            this.imageBox.Size = new Size(363, 247);
            this.imageBox.TabIndex = 0;
            this.imageBox.Text = GetString(12460);
            this.imageBox.Paint += new PaintEventHandler(this.PaintImageBox);
            this.imageBox.DoubleClick += new EventHandler(this.ClearAllClick);
            this.imageBox.MouseDown += new MouseEventHandler(this.OnImageMouseMove);
            this.imageBox.MouseMove += new MouseEventHandler(this.DrawShapeOnMouse);
            this.imageBox.MouseUp += new MouseEventHandler(this.HandleImageMouseUp);

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(363, 247);
            this.Controls.Add(this.fontSizeBox);
            this.Controls.Add(this.colorPanel);
            this.Controls.Add(this.toolPanel);
            this.Controls.Add(this.imageBox);
            this.Name = GetString(12496);
            this.Text = GetString(12496);
            this.Load += new EventHandler(this.OnTimerTick);
            this.toolPanel.ResumeLayout(false);
            this.toolPanel.PerformLayout();
            ((ISupportInitialize)(this.cursorBox)).EndInit();
            ((ISupportInitialize)(this.previewBox)).EndInit();
            this.colorPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    #endregion
}
