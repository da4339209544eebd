using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
namespace CCWin.SkinControl
{
    #region 截屏窗体

    /// <summary>
    /// 截屏窗体
    /// </summary>
    public partial class FrmCapture : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolPanel = new Panel();
            this.closeSeparatorBox = new PictureBox();
            this.toolsSeparatorBox = new PictureBox();
            this.colorPanel = new Panel();
            this.textInputBox = new TextBox();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.smallSizeButton = new ToolButton();
            this.largeSizeButton = new ToolButton();
            this.mediumSizeButton = new ToolButton();
            this.colorBox = new ColorBox();
            this.pinButton = new ToolButton();
            this.finishButton = new ToolButton();
            this.cancelButton = new ToolButton();
            this.saveImageButton = new ToolButton();
            this.undoButton = new ToolButton();
            this.textButton = new ToolButton();
            this.penButton = new ToolButton();
            this.arrowButton = new ToolButton();
            this.ellipseButton = new ToolButton();
            this.rectangleButton = new ToolButton();
            this.imageBox = new ImageProcessBox();
            this.toolPanel.SuspendLayout();
            ((ISupportInitialize)(this.closeSeparatorBox)).BeginInit();
            ((ISupportInitialize)(this.toolsSeparatorBox)).BeginInit();
            this.colorPanel.SuspendLayout();
            this.SuspendLayout();

            this.toolPanel.Controls.Add(this.pinButton);
            this.toolPanel.Controls.Add(this.closeSeparatorBox);
            this.toolPanel.Controls.Add(this.toolsSeparatorBox);
            this.toolPanel.Controls.Add(this.finishButton);
            this.toolPanel.Controls.Add(this.cancelButton);
            this.toolPanel.Controls.Add(this.saveImageButton);
            this.toolPanel.Controls.Add(this.undoButton);
            this.toolPanel.Controls.Add(this.textButton);
            this.toolPanel.Controls.Add(this.penButton);
            this.toolPanel.Controls.Add(this.arrowButton);
            this.toolPanel.Controls.Add(this.ellipseButton);
            this.toolPanel.Controls.Add(this.rectangleButton);
            this.toolPanel.Location = new Point(12, 83);
            this.toolPanel.Name = GetString(4934);
            this.toolPanel.Size = new Size(321, 25);
            this.toolPanel.TabIndex = 1;

            this.closeSeparatorBox.Image = Properties.Resources.separator;
            this.closeSeparatorBox.Location = new Point(226, 5);
            this.closeSeparatorBox.Name = GetString(12016);
            this.closeSeparatorBox.Size = new Size(1, 17);
            this.closeSeparatorBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.closeSeparatorBox.TabIndex = 10;
            this.closeSeparatorBox.TabStop = false;

            this.toolsSeparatorBox.Image = Properties.Resources.separator;
            this.toolsSeparatorBox.Location = new Point(138, 6);
            this.toolsSeparatorBox.Name = GetString(12042);
            this.toolsSeparatorBox.Size = new Size(1, 17);
            this.toolsSeparatorBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.toolsSeparatorBox.TabIndex = 9;
            this.toolsSeparatorBox.TabStop = false;

            this.colorPanel.Controls.Add(this.smallSizeButton);
            this.colorPanel.Controls.Add(this.largeSizeButton);
            this.colorPanel.Controls.Add(this.mediumSizeButton);
            this.colorPanel.Controls.Add(this.colorBox);
            this.colorPanel.Location = new Point(12, 114);
            this.colorPanel.Name = GetString(12068);
            this.colorPanel.Size = new Size(250, 32);
            this.colorPanel.TabIndex = 2;

            this.textInputBox.Location = new Point(12, 24);
            this.textInputBox.Multiline = true;
            this.textInputBox.Name = GetString(12084);
            this.textInputBox.Size = new Size(100, 19);
            this.textInputBox.TabIndex = 3;
            this.textInputBox.TextChanged += new EventHandler(this.AdjustTextInputBoxSize);
            this.textInputBox.FontChanged += new EventHandler(this.UpdateFontSize);
            this.textInputBox.Validating += new CancelEventHandler(this.DrawTextOverlay);

            this.refreshTimer.Tick += new EventHandler(this.OnRefreshTimerTick);

            this.smallSizeButton.BtnImage = Properties.Resources.fill;
            this.smallSizeButton.IsSelected = true;
            this.smallSizeButton.IsSelectedBtn = true;
            this.smallSizeButton.IsSingleSelectedBtn = true;
            this.smallSizeButton.Location = new Point(3, 6);
            this.smallSizeButton.Name = GetString(12104);
            this.smallSizeButton.Size = new Size(21, 21);
            this.smallSizeButton.TabIndex = 4;

            this.largeSizeButton.BtnImage = Properties.Resources.eraser;
            this.largeSizeButton.IsSelected = false;
            this.largeSizeButton.IsSelectedBtn = true;
            this.largeSizeButton.IsSingleSelectedBtn = true;
            this.largeSizeButton.Location = new Point(57, 6);
            this.largeSizeButton.Name = GetString(12130);
            this.largeSizeButton.Size = new Size(21, 21);
            this.largeSizeButton.TabIndex = 3;

            this.mediumSizeButton.BtnImage = Properties.Resources.brush;
            this.mediumSizeButton.IsSelected = false;
            this.mediumSizeButton.IsSelectedBtn = true;
            this.mediumSizeButton.IsSingleSelectedBtn = true;
            this.mediumSizeButton.Location = new Point(30, 6);
            this.mediumSizeButton.Name = GetString(12156);
            this.mediumSizeButton.Size = new Size(21, 21);
            this.mediumSizeButton.TabIndex = 2;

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
            this.pinButton.Click += new EventHandler(this.PinImageClick);

            this.finishButton.BtnImage = Properties.Resources.penSize;
            this.finishButton.IsSelected = false;
            this.finishButton.IsSelectedBtn = false;
            this.finishButton.IsSingleSelectedBtn = false;
            this.finishButton.Location = new Point(260, 3);
            this.finishButton.Name = GetString(12224);
            this.finishButton.Size = new Size(68, 21);
            this.finishButton.TabIndex = 8;
            this.finishButton.Text = GetString(12250);
            this.finishButton.Click += new EventHandler(this.CopyImageClick);

            this.cancelButton.BtnImage = Properties.Resources.color;
            this.cancelButton.IsSelected = false;
            this.cancelButton.IsSelectedBtn = false;
            this.cancelButton.IsSingleSelectedBtn = false;
            this.cancelButton.Location = new Point(233, 3);
            this.cancelButton.Name = GetString(12268);
            this.cancelButton.Size = new Size(21, 21);
            this.cancelButton.TabIndex = 7;

            this.saveImageButton.BtnImage = Properties.Resources.saveImage;
            this.saveImageButton.IsSelected = false;
            this.saveImageButton.IsSelectedBtn = false;
            this.saveImageButton.IsSingleSelectedBtn = false;
            this.saveImageButton.Location = new Point(199, 3);
            this.saveImageButton.Name = GetString(12292);
            this.saveImageButton.Size = new Size(21, 21);
            this.saveImageButton.TabIndex = 6;
            this.saveImageButton.Click += new EventHandler(this.SaveImageClick);

            this.undoButton.BtnImage = Properties.Resources.save;
            this.undoButton.IsSelected = false;
            this.undoButton.IsSelectedBtn = false;
            this.undoButton.IsSingleSelectedBtn = false;
            this.undoButton.Location = new Point(145, 3);
            this.undoButton.Name = GetString(12314);
            this.undoButton.Size = new Size(21, 21);
            this.undoButton.TabIndex = 5;
            this.undoButton.Click += new EventHandler(this.UndoClick);

            this.textButton.BtnImage = Properties.Resources.ellipse;
            this.textButton.IsSelected = false;
            this.textButton.IsSelectedBtn = true;
            this.textButton.IsSingleSelectedBtn = false;
            this.textButton.Location = new Point(111, 3);
            this.textButton.Name = GetString(12340);
            this.textButton.Size = new Size(21, 21);
            this.textButton.TabIndex = 4;

            this.penButton.BtnImage = Properties.Resources.text;
            this.penButton.IsSelected = false;
            this.penButton.IsSelectedBtn = true;
            this.penButton.IsSingleSelectedBtn = false;
            this.penButton.Location = new Point(84, 3);
            this.penButton.Name = GetString(12362);
            this.penButton.Size = new Size(21, 21);
            this.penButton.TabIndex = 3;

            this.arrowButton.BtnImage = Properties.Resources.copy;
            this.arrowButton.IsSelected = false;
            this.arrowButton.IsSelectedBtn = true;
            this.arrowButton.IsSingleSelectedBtn = false;
            this.arrowButton.Location = new Point(57, 3);
            this.arrowButton.Name = GetString(12386);
            this.arrowButton.Size = new Size(21, 21);
            this.arrowButton.TabIndex = 2;

            this.ellipseButton.BtnImage = Properties.Resources.select;
            this.ellipseButton.IsSelected = false;
            this.ellipseButton.IsSelectedBtn = true;
            this.ellipseButton.IsSingleSelectedBtn = false;
            this.ellipseButton.Location = new Point(30, 3);
            this.ellipseButton.Name = GetString(12410);
            this.ellipseButton.Size = new Size(21, 21);
            this.ellipseButton.TabIndex = 1;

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
            this.imageBox.DoubleClick += new EventHandler(this.OnImageDoubleClick);
            this.imageBox.MouseDown += new MouseEventHandler(this.OnImageMouseDown);
            this.imageBox.MouseMove += new MouseEventHandler(this.OnImageMouseMove);
            this.imageBox.MouseUp += new MouseEventHandler(this.HandleImageMouseUp);

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(363, 247);
            this.Controls.Add(this.textInputBox);
            this.Controls.Add(this.colorPanel);
            this.Controls.Add(this.toolPanel);
            this.Controls.Add(this.imageBox);
            this.Name = GetString(12496);
            this.Text = GetString(12496);
            this.Load += new EventHandler(this.OnFormLoad);
            this.toolPanel.ResumeLayout(false);
            this.toolPanel.PerformLayout();
            ((ISupportInitialize)(this.closeSeparatorBox)).EndInit();
            ((ISupportInitialize)(this.toolsSeparatorBox)).EndInit();
            this.colorPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    #endregion
}
