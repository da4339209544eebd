using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using CCWin.SkinClass;
using System.Threading;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 表示文件传输项控件
    /// </summary>
    public class SkinFileTransfersItem : Control
    {
        private Image m_image;                              // 文件图标
        private string m_fileName;                              // 文件名
        private long m_fileSize;                                // 文件大小
        private long m_totalTransfersSize;                      // 已传输大小
        private FileTransfersItemStyle m_FileTransfersItemStyle; // 样式
        private RoundStyle m_RoundStyle;                        // 圆角样式
        private int m_Radius;                                   // 圆弧程度
        private Color m_BaseColor;                              // 底色
        private Color m_BorderColor;                            // 边框色
        private Color m_progressBarTrackColor;                  // 进度栏轨道颜色
        private Color m_progressBarBarColor;                    // 进度栏条颜色
        private Color m_progressBarBorderColor;                 // 进度栏边框颜色
        private Color m_progressBarTextColor;                   // 进度栏文本颜色
        private int m_interval;                                 // 更新进度时间间隔
        private IFileTransfersItemText m_FileTransfersText;     // 文本相关
        private DateTime m_lastTimePoint;                       // 最后记录时间点
        private System.Threading.Timer m_timer;                 // 时间

        private CCWin.SkinClass.ControlState state_Save;     // 保存按钮鼠标状态
        private CCWin.SkinClass.ControlState state_SaveTo;   // 另存为按钮鼠标状态
        private CCWin.SkinClass.ControlState state_Refuse;   // 拒绝按钮鼠标状态
        private CCWin.SkinClass.ControlState state_Cancel;   // 取消按钮鼠标状态

        private static readonly object EVENT_SAVEBUTTONCLICK;
        private static readonly object EVENT_SAVETOBUTTONCLICK;
        private static readonly object EVENT_REFUSEBUTTONCLICK;
        private static readonly object EVENT_CANCELBUTTONCLICK;

        static SkinFileTransfersItem()
        {
            EVENT_SAVEBUTTONCLICK = new object();
            EVENT_SAVETOBUTTONCLICK = new object();
            EVENT_REFUSEBUTTONCLICK = new object();
            EVENT_CANCELBUTTONCLICK = new object();
        }

        /// <summary>
        /// 保存按钮单击事件
        /// </summary>
        public event EventHandler SaveButtonClick
        {
            add { Events.AddHandler(EVENT_SAVEBUTTONCLICK, value); }
            remove { Events.RemoveHandler(EVENT_SAVEBUTTONCLICK, value); }
        }

        /// <summary>
        /// 另存为按钮单击事件
        /// </summary>
        public event EventHandler SaveToButtonClick
        {
            add { Events.AddHandler(EVENT_SAVETOBUTTONCLICK, value); }
            remove { Events.RemoveHandler(EVENT_SAVETOBUTTONCLICK, value); }
        }

        /// <summary>
        /// 拒接按钮单击事件
        /// </summary>
        public event EventHandler RefuseButtonClick
        {
            add { Events.AddHandler(EVENT_REFUSEBUTTONCLICK, value); }
            remove { Events.RemoveHandler(EVENT_REFUSEBUTTONCLICK, value); }
        }

        /// <summary>
        /// 取消按钮单击事件
        /// </summary>
        public event EventHandler CancelButtonClick
        {
            add { Events.AddHandler(EVENT_CANCELBUTTONCLICK, value); }
            remove { Events.RemoveHandler(EVENT_CANCELBUTTONCLICK, value); }
        }
        /// <summary>
        /// 初始化一个<see cref="SkinFileTransfersItem"/>的新实例。
        /// </summary>
        public SkinFileTransfersItem()
        {
            SetStyle();

            m_RoundStyle = RoundStyle.All;
            m_Radius = 8;

            m_BaseColor = Color.FromArgb(191, 233, 255);
            m_BorderColor = Color.FromArgb(118, 208, 225);

            m_progressBarTrackColor = Color.Gainsboro;
            m_progressBarBarColor = Color.FromArgb(191, 233, 255);
            m_progressBarBorderColor = Color.FromArgb(118, 208, 225);
            m_progressBarTextColor = Color.FromArgb(0, 95, 147);

            m_interval = 1000;

            m_lastTimePoint = DateTime.Now;
        }

        /// <summary>
        /// 获取或设置文件图标
        /// </summary>
        [DefaultValue(typeof(Icon), "null")]
        public Image Image
        {
            get { return m_image; }
            set { m_image = value; Invalidate(); }
        }

        /// <summary>
        /// 获取或设置文件名
        /// </summary>
        [DefaultValue("")]
        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; Invalidate(); }
        }

        /// <summary>
        /// 获取或设置文件大小
        /// </summary>
        [DefaultValue(0)]
        public long FileSize
        {
            get { return m_fileSize; }
            set { m_fileSize = value; Invalidate(); }
        }

        /// <summary>
        /// 获取或设置已传输大小
        /// </summary>
        [DefaultValue(0)]
        public long TotalTransfersSize
        {
            get { return m_totalTransfersSize; }
            set
            {
                if (m_totalTransfersSize == value) return;

                // 控制已传输大小永远小于等于文件size
                if (value <= m_fileSize)
                    m_totalTransfersSize = value;
                else
                    m_totalTransfersSize = m_fileSize;

                Invalidate(GetProgressBarBounds());
                Invalidate(GetSizeBounds());
            }
        }
        /// <summary>
        /// 获取或设置文件传输项的样式
        /// </summary>
        [DefaultValue(typeof(FileTransfersItemStyle), "0")]
        public FileTransfersItemStyle Style
        {
            get { return m_FileTransfersItemStyle; }
            set { m_FileTransfersItemStyle = value; Invalidate(); }
        }

        /// <summary>
        /// 获取或设置圆角样式
        /// </summary>
        [DefaultValue(typeof(RoundStyle), "1")]
        public RoundStyle RoundStyle
        {
            get { return m_RoundStyle; }
            set { if (m_RoundStyle != value) { m_RoundStyle = value; Invalidate(); } }
        }
        /// <summary>
        /// 获取或设置圆弧程度
        /// </summary>
        [DefaultValue(8)]
        public int Radius
        {
            get { return m_Radius; }
            set
            {
                if (m_Radius != value)
                {
                    m_Radius = value < 4 ? 4 : value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置底色
        /// </summary>
        [DefaultValue(typeof(Color), "191, 233, 255")]
        public Color BaseColor
        {
            get { return m_BaseColor; }
            set { m_BaseColor = value; Invalidate(); }
        }

        /// <summary>
        /// 获取或设置边框色
        /// </summary>
        [DefaultValue(typeof(Color), "118, 208, 225")]
        public Color BorderColor
        {
            get { return m_BorderColor; }
            set { m_BorderColor = value; Invalidate(); }
        }

        /// <summary>
        /// 获取或设置进度栏的轨迹颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Gainsboro")]
        public Color ProgressBarTrackColor
        {
            get { return m_progressBarTrackColor; }
            set { m_progressBarTrackColor = value; Invalidate(GetProgressBarBounds()); }
        }

        /// <summary>
        /// 获取或设置进度栏进度条颜色
        /// </summary>
        [DefaultValue(typeof(Color), "191, 233, 255")]
        public Color ProgressBarBarColor
        {
            get { return m_progressBarBarColor; }
            set { m_progressBarBarColor = value; Invalidate(GetProgressBarBounds()); }
        }

        /// <summary>
        /// 获取或设置进度栏进度条边框颜色
        /// </summary>
        [DefaultValue(typeof(Color), "118, 208, 225")]
        public Color ProgressBarBorderColor
        {
            get { return m_progressBarBorderColor; }
            set { m_progressBarBorderColor = value; Invalidate(GetProgressBarBounds()); }
        }

        /// <summary>
        /// 获取或设置进度栏文本颜色
        /// </summary>
        [DefaultValue(typeof(Color), "0, 95, 147")]
        public Color ProgressBarTextColor
        {
            get { return m_progressBarTextColor; }
            set { m_progressBarTextColor = value; Invalidate(GetProgressBarBounds()); }
        }

        /// <summary>
        /// 获取或设置文件传输项的显示文本
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFileTransfersItemText FileTransfersText
        {
            get { if (m_FileTransfersText == null) m_FileTransfersText = new DefaultFileTransfersItemText(); return m_FileTransfersText; }
            set { m_FileTransfersText = value; Invalidate(); }
        }

        /// <summary>
        /// 获取或设置更新进度时间间隔
        /// </summary>
        [DefaultValue(1000)]
        public int Interval
        {
            get { return m_interval; }
            set { m_interval = value; }
        }

        /// <summary>
        /// 获取一个<see cref="System.Threading.Timer"/>实例。
        /// </summary>
        internal System.Threading.Timer CreateTimer()
        {
            if (m_timer == null) m_timer = new System.Threading.Timer(new TimerCallback(Timer_Callback), null, Timeout.Infinite, m_interval);
            return m_timer;
        }

        /// <summary>
        /// 获取文件传输项文件图标显示区域的大小及位置
        /// </summary>
        internal Rectangle GetIconBounds()
        {
            return new Rectangle(6, 6, 32, 32);
        }

        /// <summary>
        /// 获取文件传输项文本显示区域的大小及位置
        /// </summary>
        internal Rectangle GetTextBounds()
        {
            return new Rectangle(43, 6, Width - 49, 16);
        }

        /// <summary>
        /// 获取文件传输项文件名显示区域的大小及位置
        /// </summary>
        internal Rectangle GetFileNameBounds()
        {
            return new Rectangle(43, 22, Width - 49, 16);
        }

        /// <summary>
        /// 获取文件传输项进度条显示区域的大小及位置
        /// </summary>
        internal Rectangle GetProgressBarBounds()
        {
            return new Rectangle(6, 41, Width - 12, 16);
        }

        /// <summary>
        /// 获取文件传输项接收速度标签显示区域的大小及位置
        /// </summary>
        internal Rectangle GetSpeedBounds()
        {
            return new Rectangle(6, 60, Width / 2 - 8, 16);
        }

        /// <summary>
        /// 获取文件传输项传输大小标签显示区域的大小及位置
        /// </summary>
        internal Rectangle GetSizeBounds()
        {
            return new Rectangle(Width / 2, 60, Width / 2 - 6, 16);
        }

        /// <summary>
        /// 获取文件传输项拒绝按钮显示区域的大小及位置
        /// </summary>
        internal Rectangle GetRefuseButtonBounds()
        {
            Size refuseSize = TextRenderer.MeasureText(FileTransfersText.RefuseReceive, Font);
            return new Rectangle(Width - refuseSize.Width - 7, 79, refuseSize.Width, refuseSize.Height);
        }

        /// <summary>
        /// 获取文件传输项取消按钮显示区域的大小及位置
        /// </summary>
        internal Rectangle GetCancelButtonBounds()
        {
            Size cancelSize = TextRenderer.MeasureText(FileTransfersText.CancelTransfers, Font);
            return new Rectangle(Width - cancelSize.Width - 7, 79, cancelSize.Width, cancelSize.Height);
        }

        /// <summary>
        /// 获取文件传输项另存为按钮显示区域的大小及位置
        /// </summary>
        internal Rectangle GetSaveToButtonBounds()
        {
            Size saveToSize = TextRenderer.MeasureText(FileTransfersText.SaveTo, Font);
            return new Rectangle(GetRefuseButtonBounds().X - saveToSize.Width - 20, 79, saveToSize.Width, saveToSize.Height);
        }

        /// <summary>
        /// 获取文件传输项保存按钮显示区域的大小及位置
        /// </summary>
        internal Rectangle GetSaveButtonBounds()
        {
            Size saveSize = TextRenderer.MeasureText(FileTransfersText.Save, Font);
            return new Rectangle(GetSaveToButtonBounds().X - saveSize.Width - 20, 79, saveSize.Width, saveSize.Height);
        }

        /// <summary>
        /// 获取该控件的默认大小
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(200, 97); }
        }

        /// <summary>
        /// 保存按钮鼠标状态
        /// </summary>
        private CCWin.SkinClass.ControlState SaveButtonState
        {
            get { return state_Save; }
            set
            {
                if (state_Save == value) return;
                state_Save = value;
                Invalidate(InflateBounds(GetSaveButtonBounds()));
            }
        }

        /// <summary>
        /// 另存为按钮鼠标状态
        /// </summary>
        private CCWin.SkinClass.ControlState SaveToButtonState
        {
            get { return state_SaveTo; }
            set
            {
                if (state_SaveTo == value) return;
                state_SaveTo = value;
                Invalidate(InflateBounds(GetSaveToButtonBounds()));
            }
        }

        /// <summary>
        /// 拒绝按钮鼠标状态
        /// </summary>
        private CCWin.SkinClass.ControlState RefuseButtonState
        {
            get { return state_Refuse; }
            set
            {
                if (state_Refuse == value) return;
                state_Refuse = value;
                Invalidate(InflateBounds(GetRefuseButtonBounds()));
            }
        }

        /// <summary>
        /// 取消按钮鼠标状态
        /// </summary>
        private CCWin.SkinClass.ControlState CancelButtonState
        {
            get { return state_Cancel; }
            set
            {
                if (state_Cancel == value) return;
                state_Cancel = value;
                Invalidate(InflateBounds(GetCancelButtonBounds()));
            }
        }

        /// <summary>
        /// 开始文件传输
        /// </summary>
        public void Start()
        {
            m_lastTimePoint = DateTime.Now;
            CreateTimer().Change(m_interval, m_interval);
        }

        protected virtual void OnSaveButtonClick(EventArgs e)
        {
            EventHandler handler = Events[EVENT_SAVEBUTTONCLICK] as EventHandler;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnSaveToButtonClick(EventArgs e)
        {
            EventHandler handler = Events[EVENT_SAVETOBUTTONCLICK] as EventHandler;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnRefuseButtonClick(EventArgs e)
        {
            EventHandler handler = Events[EVENT_REFUSEBUTTONCLICK] as EventHandler;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnCancelButtonClick(EventArgs e)
        {
            EventHandler handler = Events[EVENT_CANCELBUTTONCLICK] as EventHandler;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// 处理鼠标移动过程中发生的事件。
        /// </summary>
        /// <param name="e">一个<see cref="MouseEventArgs"/>，其中包含事件数据。</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point deviceAxisPoint;
            FileTransfersItemStyle displayStyle;
            Rectangle saveButtonRect, saveToButtonRect, refuseButtonRect, cancelButtonRect;

            base.OnMouseMove(e);

            deviceAxisPoint = e.Location;
            displayStyle = m_FileTransfersItemStyle;

            switch (displayStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    cancelButtonRect = GetCancelButtonBounds();
                    if (cancelButtonRect.Contains(deviceAxisPoint))
                    {
                        CancelButtonState = CCWin.SkinClass.ControlState.Hover;
                    }
                    else
                    {
                        CancelButtonState = CCWin.SkinClass.ControlState.Normal;
                    }
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    saveButtonRect = GetSaveButtonBounds();
                    if (saveButtonRect.Contains(deviceAxisPoint))
                    {
                        SaveButtonState = CCWin.SkinClass.ControlState.Hover;
                    }
                    else
                    {
                        SaveButtonState = CCWin.SkinClass.ControlState.Normal;
                    }
                    saveToButtonRect = GetSaveToButtonBounds();
                    if (saveToButtonRect.Contains(deviceAxisPoint))
                    {
                        SaveToButtonState = CCWin.SkinClass.ControlState.Hover;
                    }
                    else
                    {
                        SaveToButtonState = CCWin.SkinClass.ControlState.Normal;
                    }
                    refuseButtonRect = GetRefuseButtonBounds();
                    if (refuseButtonRect.Contains(deviceAxisPoint))
                    {
                        RefuseButtonState = CCWin.SkinClass.ControlState.Hover;
                    }
                    else
                    {
                        RefuseButtonState = CCWin.SkinClass.ControlState.Normal;
                    }
                    break;
            }
        }

        /// <summary>
        /// 处理鼠标按下过程中发生的事件。
        /// </summary>
        /// <param name="e">一个<see cref="MouseEventArgs"/>，其中包含事件数据。</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Point deviceAxisPoint;
            FileTransfersItemStyle displayStyle;
            Rectangle saveButtonRect, saveToButtonRect, refuseButtonRect, cancelButtonRect;

            base.OnMouseDown(e);

            if (e.Button != MouseButtons.Left) return;

            deviceAxisPoint = e.Location;
            displayStyle = m_FileTransfersItemStyle;

            switch (displayStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    cancelButtonRect = GetCancelButtonBounds();
                    if (cancelButtonRect.Contains(deviceAxisPoint))
                    {
                        CancelButtonState = CCWin.SkinClass.ControlState.Pressed;
                    }
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    saveButtonRect = GetSaveButtonBounds();
                    if (saveButtonRect.Contains(deviceAxisPoint))
                    {
                        SaveButtonState = CCWin.SkinClass.ControlState.Pressed;
                    }
                    saveToButtonRect = GetSaveToButtonBounds();
                    if (saveToButtonRect.Contains(deviceAxisPoint))
                    {
                        SaveToButtonState = CCWin.SkinClass.ControlState.Pressed;
                    }
                    refuseButtonRect = GetRefuseButtonBounds();
                    if (refuseButtonRect.Contains(deviceAxisPoint))
                    {
                        RefuseButtonState = CCWin.SkinClass.ControlState.Pressed;
                    }
                    break;
            }
        }

        /// <summary>
        /// 处理鼠标放开过程中发生的事件。
        /// </summary>
        /// <param name="e">一个<see cref="MouseEventArgs"/>，其中包含事件数据。</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Point deviceAxisPoint;
            FileTransfersItemStyle displayStyle;
            Rectangle saveButtonRect, saveToButtonRect, refuseButtonRect, cancelButtonRect;

            base.OnMouseUp(e);

            if (e.Button != MouseButtons.Left) return;

            deviceAxisPoint = e.Location;
            displayStyle = m_FileTransfersItemStyle;

            switch (displayStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    cancelButtonRect = GetCancelButtonBounds();
                    if (cancelButtonRect.Contains(deviceAxisPoint))
                    {
                        CancelButtonState = CCWin.SkinClass.ControlState.Hover;
                        OnCancelButtonClick(e);
                    }
                    else
                    {
                        CancelButtonState = CCWin.SkinClass.ControlState.Normal;
                    }
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    saveButtonRect = GetSaveButtonBounds();
                    if (saveButtonRect.Contains(deviceAxisPoint))
                    {
                        SaveButtonState = CCWin.SkinClass.ControlState.Hover;
                        OnSaveButtonClick(e);
                    }
                    else
                    {
                        SaveButtonState = CCWin.SkinClass.ControlState.Normal;
                    }
                    saveToButtonRect = GetSaveToButtonBounds();
                    if (saveToButtonRect.Contains(deviceAxisPoint))
                    {
                        SaveToButtonState = CCWin.SkinClass.ControlState.Hover;
                        OnSaveToButtonClick(e);
                    }
                    else
                    {
                        SaveToButtonState = CCWin.SkinClass.ControlState.Normal;
                    }
                    refuseButtonRect = GetRefuseButtonBounds();
                    if (refuseButtonRect.Contains(deviceAxisPoint))
                    {
                        RefuseButtonState = CCWin.SkinClass.ControlState.Hover;
                        OnRefuseButtonClick(e);
                    }
                    else
                    {
                        RefuseButtonState = CCWin.SkinClass.ControlState.Normal;
                    }
                    break;
            }
        }

        /// <summary>
        /// 处理鼠标离开过程中发生的事件。
        /// </summary>
        /// <param name="e">一个<see langword="EventArgs"/>，其中包含事件数据。</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            FileTransfersItemStyle displayStyle;

            base.OnMouseLeave(e);

            displayStyle = m_FileTransfersItemStyle;

            switch (displayStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    CancelButtonState = CCWin.SkinClass.ControlState.Normal;
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    SaveButtonState = CCWin.SkinClass.ControlState.Normal;
                    SaveToButtonState = CCWin.SkinClass.ControlState.Normal;
                    RefuseButtonState = CCWin.SkinClass.ControlState.Normal;
                    break;
            }
        }

        /// <summary>
        /// 处理绘制过程中发生的事件。
        /// </summary>
        /// <param name="e">一个<see cref="PaintEventArgs"/>，其中包含事件数据。</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g;
            TextFormatFlags displayLabelTextFormatFlags;
            Rectangle rect;
            Color innerBorderColor;
            float progress;
            int progressWidth;
            Rectangle progressRect;
            string sizeText;
            bool buttonHovered;
            FileTransfersItemStyle displayStyle;

            base.OnPaint(e);

            g = e.Graphics;

            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            if (Image != null) g.DrawImage(Image, GetIconBounds(), new Rectangle(Point.Empty, Image.Size), GraphicsUnit.Pixel);

            displayLabelTextFormatFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;

            TextRenderer.DrawText(g, Text, Font, GetTextBounds(), ForeColor, displayLabelTextFormatFlags);
            TextRenderer.DrawText(g, FileName, Font, GetFileNameBounds(), ForeColor, displayLabelTextFormatFlags);

            rect = GetProgressBarBounds();

            innerBorderColor = Color.FromArgb(200, 255, 255, 255);
            DrawButtonBackground(g, rect, m_progressBarTrackColor, m_progressBarBorderColor, innerBorderColor, RoundStyle.All, 8, 0.45f, true, false, LinearGradientMode.Vertical);

            if (FileSize != 0)
            {
                progress = (float)TotalTransfersSize / (float)FileSize;
                progressWidth = (int)(rect.Width * progress);
                progressWidth = Math.Min(progressWidth, rect.Width - 2);
                if (progressWidth > 5)
                {
                    progressRect = new Rectangle(rect.X + 1, rect.Y + 1, progressWidth, rect.Height - 2);
                    DrawButtonBackground(g, progressRect, m_progressBarBarColor, m_progressBarBarColor, innerBorderColor, RoundStyle.All, 8, 0.45f, true, false, LinearGradientMode.Vertical);
                }
                TextRenderer.DrawText(g, progress.ToString(GetResourceString(6372)), Font, rect, m_progressBarTextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

                sizeText = string.Format(GetResourceString(6384), FormatFileSize(m_totalTransfersSize), FormatFileSize(m_fileSize));
                TextRenderer.DrawText(g, sizeText, Font, GetSizeBounds(), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);

                if (m_totalTransfersSize != 0 && !DesignMode)
                {
                    TextRenderer.DrawText(g, GetSpeedText(), Font, GetSpeedBounds(), ForeColor, TextFormatFlags.VerticalCenter);
                }
            }

            displayLabelTextFormatFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine;

            displayStyle = m_FileTransfersItemStyle;

            switch (displayStyle)
            {
                case FileTransfersItemStyle.Send:
                case FileTransfersItemStyle.Receive:
                    if (CancelButtonState != CCWin.SkinClass.ControlState.Normal)
                    {
                        rect = GetCancelButtonBounds();
                        rect.Inflate(2, 2);
                        DrawButtonBackground(g, rect, m_BaseColor, m_BorderColor, innerBorderColor, RoundStyle.All, m_Radius, 0.45f, true, true, LinearGradientMode.Vertical);
                    }
                    TextRenderer.DrawText(g, FileTransfersText.CancelTransfers, Font, GetCancelButtonBounds(), ForeColor, displayLabelTextFormatFlags);
                    break;
                case FileTransfersItemStyle.ReadyReceive:
                    buttonHovered = false;

                    if (SaveButtonState != CCWin.SkinClass.ControlState.Normal)
                    {
                        rect = GetSaveButtonBounds();
                        rect.Inflate(2, 2);
                        buttonHovered = true;
                    }
                    if (SaveToButtonState != CCWin.SkinClass.ControlState.Normal)
                    {
                        rect = GetSaveToButtonBounds();
                        rect.Inflate(2, 2);
                        buttonHovered = true;
                    }
                    if (RefuseButtonState != CCWin.SkinClass.ControlState.Normal)
                    {
                        rect = GetRefuseButtonBounds();
                        rect.Inflate(2, 2);
                        buttonHovered = true;
                    }

                    if (buttonHovered)
                    {
                        DrawButtonBackground(g, rect, m_BaseColor, m_BorderColor, innerBorderColor, RoundStyle.All, m_Radius, 0.45f, true, true, LinearGradientMode.Vertical);
                    }

                    TextRenderer.DrawText(g, FileTransfersText.RefuseReceive, Font, GetRefuseButtonBounds(), ForeColor, displayLabelTextFormatFlags);
                    TextRenderer.DrawText(g, FileTransfersText.SaveTo, Font, GetSaveToButtonBounds(), ForeColor, displayLabelTextFormatFlags);
                    TextRenderer.DrawText(g, FileTransfersText.Save, Font, GetSaveButtonBounds(), ForeColor, displayLabelTextFormatFlags);
                    break;
            }
        }

        /// <summary>
        /// 处理绘制背景过程中发生的事件。
        /// </summary>
        /// <param name="e">一个<see cref="PaintEventArgs"/>，其中包含事件数据。</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g;
            Rectangle rect;

            base.OnPaintBackground(e);

            g = e.Graphics;

            rect = ClientRectangle;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            rect.Inflate(-1, -1);

            DrawButtonBackground(g, rect, m_BaseColor, m_BorderColor, Color.FromArgb(200, 255, 255), m_RoundStyle, m_Radius, 0.45f, true, false, LinearGradientMode.Vertical);
        }

        /// <summary>
        /// 处理Dispose过程中发生的事件。
        /// </summary>
        /// <param name="disposing"><see langword="true"/>要释放托管资源和非托管资源；<see langword="false"/>只释放非托管资源。</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing) return;
            if (m_timer != null)
            {
                m_timer.Dispose();
            }
            m_FileTransfersText = null;
        }

        private void SetStyle()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.FixedHeight | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Opaque, false);
            UpdateStyles();
        }

        internal void DrawButtonBackground(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode linearGradientMode)
        {
            if (drawBorder)
            {
                rect.Width -= 1;
                rect.Height -= 1;
            }
            if (rect.Width <= 0) return;
            if (rect.Height <= 0) return;

            using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, linearGradientMode))
            {
                Color[] colorblend = new Color[] { AdjustColor(baseColor, 0, 35, 24, 9), AdjustColor(baseColor, 0, 13, 8, 3), baseColor, AdjustColor(baseColor, 0, 68, 69, 54) };
                ColorBlend blend = new ColorBlend();
                float[] relativeIntensities = new float[] { 0.0f, basePosition, basePosition + 0.05f, 1.0f };
                blend.Positions = relativeIntensities;
                blend.Colors = colorblend;
                brush.InterpolationColors = blend;
                if (style != RoundStyle.None)
                {
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                    {
                        g.FillPath(brush, path);
                    }
                    // 渐变面 白色
                    if (baseColor.A > 80)
                    {
                        Rectangle up_rect = rect;
                        if (linearGradientMode == LinearGradientMode.Vertical)
                        {
                            up_rect.Height = (int)(up_rect.Height * basePosition);
                        }
                        else
                        {
                            up_rect.Width = (int)(rect.Width * basePosition);
                        }
                        using (GraphicsPath path_up = GraphicsPathHelper.CreatePath(up_rect, radius, RoundStyle.Top, false))
                        using (SolidBrush whiteBrush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                        {
                            g.FillPath(whiteBrush, path_up);
                        }
                    }
                    if (drawGlass)
                    {
                        RectangleF glassRect = rect;
                        if (linearGradientMode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + rect.Height * basePosition;
                            glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = rect.X + rect.Width * basePosition;
                            glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        DrawGlass(g, glassRect, 170, 0);
                    }
                    if (drawBorder)
                    {
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                        using (Pen pen = new Pen(borderColor))
                        {
                            g.DrawPath(pen, path);
                        }
                        rect.Inflate(-1, -1);
                        using (GraphicsPath path2 = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                        using (Pen pen2 = new Pen(innerBorderColor))
                        {
                            g.DrawPath(pen2, path2);
                        }
                    }
                }
                else
                {
                    g.FillRectangle(brush, rect);
                    if (baseColor.A > 80)
                    {
                        Rectangle up_rect = rect;
                        if (linearGradientMode == LinearGradientMode.Vertical)
                        {
                            up_rect.Height = (int)(up_rect.Height * basePosition);
                        }
                        else
                        {
                            up_rect.Width = (int)(rect.Width * basePosition);
                        }
                        using (SolidBrush whiteBrush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                        {
                            g.FillRectangle(whiteBrush, up_rect);
                        }
                    }
                    if (drawGlass)
                    {
                        RectangleF glassRect = rect;
                        if (linearGradientMode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + rect.Height * basePosition;
                            glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = rect.X + rect.Width * basePosition;
                            glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        DrawGlass(g, glassRect, 200, 0);
                    }
                    if (drawBorder)
                    {
                        using (Pen pen2 = new Pen(borderColor))
                        {
                            g.DrawRectangle(pen2, rect);
                        }
                        rect.Inflate(-1, -1);
                        using (Pen pen3 = new Pen(innerBorderColor))
                        {
                            g.DrawRectangle(pen3, rect);
                        }
                    }
                }
            }
        }

        private void DrawGlass(Graphics g, RectangleF rect, int centerAlpha, int surroundAlpha)
        {
            DrawGlass(g, rect, Color.White, centerAlpha, surroundAlpha);
        }

        private void DrawGlass(Graphics g, RectangleF rect, Color color, int centerAlpha, int surroundAlpha)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(rect);
                using (PathGradientBrush pthGrBrush = new PathGradientBrush(path))
                {
                    // 指定颜色 
                    pthGrBrush.CenterColor = Color.FromArgb(centerAlpha, color);
                    pthGrBrush.SurroundColors = new Color[] { Color.FromArgb(surroundAlpha, color) };
                    pthGrBrush.CenterPoint = new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
                    g.FillPath(pthGrBrush, path);
                }
            }
        }

        private Color AdjustColor(Color color, int alpha, int red, int green, int blue)
        {
            int baseA = color.A;
            int baseR = color.R;
            int baseG = color.G;
            int baseB = color.B;

            alpha = (alpha + baseA > 255) ? 255 : Math.Max(alpha + baseA, 0);
            red = (red + baseR > 255) ? 255 : Math.Max(red + baseR, 0);
            green = (green + baseG > 255) ? 255 : Math.Max(green + baseG, 0);
            blue = (blue + baseB > 255) ? 255 : Math.Max(blue + baseB, 0);

            return Color.FromArgb(alpha, red, green, blue);
        }

        private string FormatFileSize(double size)
        {
            if (size < 1024d)
            {
                return string.Format(GetResourceString(6402), size.ToString(GetResourceString(6416)));
            }
            if (size < 1048576d)
            {
                return string.Format(GetResourceString(6426), (size / 1024d).ToString(GetResourceString(6416)));
            }
            return string.Format(GetResourceString(6442), (size / 1048576d).ToString(GetResourceString(6416)));
        }

        private string GetSpeedText()
        {
            TimeSpan elapsed = DateTime.Now - m_lastTimePoint;
            double speed = m_totalTransfersSize / elapsed.TotalSeconds;
            return string.Format(GetResourceString(6458), FormatFileSize(speed));
        }

        private Rectangle InflateBounds(Rectangle rect)
        {
            rect.Inflate(2, 2);
            return rect;
        }

        private void Timer_Callback(object state)
        {
            try
            {
                BeginInvoke(new MethodInvoker(Timer_Invoke));
            }
            catch (InvalidOperationException)
            {
                // 句柄尚未创建或控件已释放,无需刷新
            }
        }

        private void Timer_Invoke()
        {
            Invalidate(GetSpeedBounds());
        }

        private static string GetResourceString(int id)
        {
            return (string)Localization.ResourceLookup.GetString(id);
        }
    }
}
