/*
 * Wraps the WinForms RichTextBox as a chat input and history box that mixes text with embedded
 * GifBox controls, hyperlinks and context menus. Images and emotions go in through an
 * EmbeddedControlManager, which is created lazily once the window handle exists. Each embedded
 * object carries a user value: 10000 marks a foreign image, and any other value is an emotion ID
 * looked up in the emotion cache. GetContent reads those objects back into a ChatBoxContent, and
 * AppendChatBoxContent rebuilds them, so the two form a round trip. Mouse handlers hit-test
 * embedded controls, and on a right-click they choose one of four prebuilt context menus according
 * to ContextMenuMode.
 */
#region 命名空间和引用
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;

using CCWin.Win32;
using CCWin.SkinControl.Internals;
#endregion

namespace CCWin.SkinControl
{
    /// <summary>
    /// 换肤版的RichTextBox
    /// </summary>
    [ToolboxBitmap(typeof(RichTextBox))]
    public partial class SkinChatRichTextBox : RichTextBox
    {

        #region 成员变量和常量
        #region collection
        /// <summary>
        /// Emotion images keyed by emotion ID. InsertDefaultEmotion reads them, Initialize replaces
        /// the dictionary, and an ID missing from it makes the insert fail with a message box.
        /// </summary>
        System.Collections.Generic.Dictionary<uint, Image> m_cachedEmotions = new Dictionary<uint, Image>();    //内置emotion控件缓存
        #endregion
        #region 菜单
        System.Windows.Forms.ContextMenuStrip textBoxMenu;

        System.ComponentModel.IContainer components;
        System.Windows.Forms.ToolStripMenuItem insertImageMenu;
        System.Windows.Forms.ToolStripMenuItem pasteMenu;

        System.Windows.Forms.ContextMenuStrip picMenu;
        System.Windows.Forms.ToolStripMenuItem copyPicMenu;
        System.Windows.Forms.ToolStripMenuItem saveAsPicMenu;
        System.Windows.Forms.ToolStripMenuItem viewPicMenu;

        /// <summary>
        /// Image of the GifBox under the last right-click, set in OnMouseDownControl and read by
        /// the copy, save and view handlers; null means the text selection is the target instead.
        /// </summary>
        Image selectedImage;
        System.Windows.Forms.ToolStripMenuItem clearPicMenu;

        System.Windows.Forms.ContextMenuStrip outputMenu;
        System.Windows.Forms.ToolStripMenuItem clearMenu;

        System.Windows.Forms.ContextMenuStrip copyTextStrip;
        System.Windows.Forms.ToolStripMenuItem copyTextMenu;
        System.Windows.Forms.ToolStripMenuItem copyMenu;
        #endregion

        /// <summary>
        /// 当文件（夹）拖放到控件内时，触发此事件。
        /// </summary>
        [Description("当文件（夹）拖放到控件内时，触发此事件。"),Category("Skin")]
        public event CbGeneric<string[]> FileOrFolderDragDrop;

        private ChatBoxContextMenuMode _ContextMenuMode = ChatBoxContextMenuMode.ForInput;

        /// <summary>
        /// 快捷菜单的模式。
        /// </summary>
        [Description("快捷菜单的模式。")]
        [DefaultValue(typeof(ChatBoxContextMenuMode), "ForInput"), Category("Skin")]
        public ChatBoxContextMenuMode ContextMenuMode
        {
            get { return _ContextMenuMode; }
            set { _ContextMenuMode = value; }
        }

        private bool _PopoutImageWhenDoubleClick = true;
        /// <summary>
        /// 双击图片时，是否弹出图片预览窗。
        /// </summary>
        [Description("双击图片时，是否弹出图片预览窗。"), DefaultValue(typeof(bool), "true"), Category("Skin")]
        public bool PopoutImageWhenDoubleClick
        {
            get { return _PopoutImageWhenDoubleClick; }
            set { _PopoutImageWhenDoubleClick = value; }
        }

        private bool _IsTrank = false;
        /// <summary>
        /// Read only in CreateParams, which is consulted when the window handle is created, so
        /// setting this after creation has no effect until the handle is recreated.
        /// </summary>
        [DefaultValue(typeof(bool), "false")]
        [Description("背景是否透明。")]
        [Category("Skin")]
        public bool IsTrank
        {
            get { return _IsTrank; }
            set { _IsTrank = value; }
        }
        #endregion

        #region base重载
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr LoadLibrary(string lpFileName);
        /// <summary>
        /// Changes the window creation parameters only when a transparent background is requested
        /// and Msftedit.dll loads. In that case it adds extended style bit 0x20 and switches the
        /// window class; otherwise the base parameters come back unchanged.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams cpar = base.CreateParams;
                // The library is loaded before the class name below is used, because the
                // RICHEDIT50W window class is registered by Msftedit.dll and creating the window
                // with that class needs the library loaded.
                if (_IsTrank && (LoadLibrary("Msftedit.dll") != IntPtr.Zero))
                    cpar.ExStyle |= 0x20;
                else
                    return cpar;
                cpar.ClassName = "RICHEDIT50W";
                return cpar;
            }
        }
        [DllImport("user32.DLL", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        /// <summary>
        /// The ScrollBarHelper is attached to this.Handle with scrollbar bitmaps from the
        /// resources, and the instance is not stored in a field. Reading Handle here also forces
        /// the window handle to exist before the base creation logic runs.
        /// </summary>
        protected override void OnCreateControl()
        {
            new ScrollBarHelper(this.Handle, Properties.Resources.scrollbar_up, Properties.Resources.scrollbar_down, Properties.Resources.scrollbar_bottom, Properties.Resources.scrollbar_track, Properties.Resources.scrollbar_thumb, Properties.Resources.horizonal_bar_right, Properties.Resources.scrollbar_down);
            base.OnCreateControl();
        }
        #endregion

        #region 内部功能函数

        #region richtextbox功能代码
        /// <summary>
        /// 插入文本链接
        /// </summary>
        /// <param name="text">要插入的链接文本</param>
        public void InsertLink(string text)
        {
            // Inserts at the current caret and marks the new text as a link.
            InsertLink(text, base.SelectionStart);
        }

        /// <summary>
        /// 插入文本链接
        /// </summary>
        /// <param name="text">要插入的链接文本</param>
        /// <param name="position">要插入链接的位置</param>
        public void InsertLink(string text, int position)
        {
            // Position may equal Text.Length, which appends at the end; anything outside
            // 0..Text.Length throws before the selection is touched.
            if (position < 0 || position > base.Text.Length)
                throw new ArgumentOutOfRangeException("position");

            // Setting SelectedText on an empty selection at position inserts the text, then it is
            // reselected so SetSelectionLink applies only to it, and finally the caret collapses
            // just after it.
            base.SelectionStart = position;
            base.SelectedText = text;
            base.Select(position, text.Length);
            this.SetSelectionLink(true);
            base.Select(position + text.Length, 0);
        }

        /// <summary>
        /// 插入超链接
        /// </summary>
        /// <param name="text">链接文本</param>
        /// <param name="hyperlink">超链接地址</param>
        public void InsertLink(string text, string hyperlink)
        {
            InsertLink(text, hyperlink, base.SelectionStart);
        }

        /// <summary>
        /// 插入超链接
        /// </summary>
        /// <param name="text">链接文本</param>
        /// <param name="hyperlink">超链接地址</param>
        /// <param name="position">要插入超链接的位置</param>
        public void InsertLink(string text, string hyperlink, int position)
        {
            if (position < 0 || position > base.Text.Length)
                throw new ArgumentOutOfRangeException("position");

            base.SelectionStart = position;
            // The visible text is followed by a hidden (\v) run holding '#' plus the hyperlink.
            // Both strings go into the RTF as given, so any backslash or brace in them is read as
            // RTF markup.
            base.SelectedRtf = @"{\rtf1\ansi " + text + @"\v #" + hyperlink + @"\v0}";
            // Selection length covers the visible text, the '#' and the hidden hyperlink; for
            // example, text "Home" with hyperlink "x" selects 4 + 1 + 1 = 6 characters starting at
            // position.
            base.Select(position, text.Length + hyperlink.Length + 1);
            this.SetSelectionLink(true);
            base.Select(position + text.Length + hyperlink.Length + 1, 0);
        }
        /// <summary>
        /// 设置选中文本的属性为超链接.
        /// </summary>
        /// <param name="link">是否为超链接</param>         
        public void SetSelectionLink(bool link)
        {
            // The mask always names the link bit, so passing false sends effect 0 and clears the
            // link on the selection instead of leaving it unchanged.
            this.SetSelectionStyle(CFE_LINK, link ? CFE_LINK : 0);
        }

        /// <summary>
        /// 判断选中文本的属性是否为超链接.
        /// </summary>
        /// <returns>1为超链接，0不是，-1为不确定</returns>    
        public int GetSelectionLink()
        {
            // Passes the link bit as both mask and expected effect, so the three-way result of
            // GetSelectionStyle maps directly to link, not link, or mixed.
            return GetSelectionStyle(CFE_LINK, CFE_LINK);
        }

        #region Win32 member define
        /// <summary>
        /// Win32 values used to build CHARFORMAT2 messages: the link effect bit, the
        /// apply-to-selection flag, and the get/set char format message IDs.
        /// </summary>
        private const uint CFE_LINK = 0x0020;
        private const int SCF_SELECTION = 0x0001;
        private const int EM_GETCHARFORMAT = 0x043A;
        private const int EM_SETCHARFORMAT = 0x0444;

        /// <summary>
        /// Marshals a CharFormat2 into CoTaskMem, sends EM_SETCHARFORMAT for the current selection,
        /// then frees the buffer. Only attributes named in mask are changed; effect gives their new
        /// on/off state.
        /// </summary>
        private void SetSelectionStyle(uint mask, uint effect)
        {
            CharFormat2 cf = new CharFormat2();
            // cbSize must be set to the marshalled size, because the control uses it to tell which
            // CHARFORMAT version it received.
            cf.cbSize = (uint)Marshal.SizeOf(cf);
            cf.dwMask = mask;
            cf.dwEffects = effect;

            IntPtr wpar = new IntPtr(SCF_SELECTION);
            IntPtr lpar = Marshal.AllocCoTaskMem(Marshal.SizeOf(cf));
            Marshal.StructureToPtr(cf, lpar, false);

            SendMessage(this.Handle, EM_SETCHARFORMAT, wpar, lpar);
            Marshal.FreeCoTaskMem(lpar);
        }

        /// <summary>
        /// Reads the selection's character format back through the same marshal round trip. It
        /// returns -1 when the control clears the mask bits, which happens when the attribute
        /// differs across the selection; otherwise it returns 1 if all requested effect bits are
        /// set and 0 if not.
        /// </summary>
        private int GetSelectionStyle(uint mask, uint effect)
        {
            CharFormat2 cf = new CharFormat2();
            cf.cbSize = (uint)Marshal.SizeOf(cf);
            // Given a 32-element array to match the SizeConst of the ByValArray field before the
            // struct is copied to unmanaged memory.
            cf.szFaceName = new char[32];

            IntPtr wpar = new IntPtr(SCF_SELECTION);
            IntPtr lpar = Marshal.AllocCoTaskMem(Marshal.SizeOf(cf));
            Marshal.StructureToPtr(cf, lpar, false);
            SendMessage(this.Handle, EM_GETCHARFORMAT, wpar, lpar);

            // The control fills the unmanaged buffer in place, so the struct has to be copied back
            // out before the memory is freed.
            cf = (CharFormat2)Marshal.PtrToStructure(lpar, typeof(CharFormat2));

            // Example with mask and effect both 0x20: if the returned dwMask lacks 0x20 the result
            // is -1; if dwEffects has 0x20 it is 1; otherwise it is 0.
            int result = ((cf.dwMask & mask) == mask) ? ((cf.dwEffects & effect) == effect ? 1 : 0) : -1;
            Marshal.FreeCoTaskMem(lpar);
            return result;
        }
        #endregion
        #endregion

        #region 控件功能函数
        /// <summary>
        /// Raises FileOrFolderDragDrop only for a non-empty file-drop array and only when there is
        /// a subscriber. Other dropped formats are ignored.
        /// </summary>
        void OnFileDragDrop(object sender, DragEventArgs e)
        {
            string[] fileNames;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (fileNames == null)
                    return;
                if (fileNames.Length > 0 && FileOrFolderDragDrop != null)
                    FileOrFolderDragDrop(fileNames);
            }
        }

        /// <summary>
        /// Accepts only file drops, as a copy. The constructor sets AllowDrop to false, so this and
        /// the drop handler run only after a caller enables AllowDrop.
        /// </summary>
        void OnFileDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        #endregion

        #region 控件相关接口代码
        /// <summary>
        /// Backing field for OleManager. It stays null until the first read after the handle
        /// exists.
        /// </summary>
        private EmbeddedControlManager oleManager;
        /// <summary>
        /// 获取富文本所有控件管理对象（首次获取必须在控件创建完毕之后，否则返回null）
        /// </summary>
        private EmbeddedControlManager OleManager
        {
            get
            {
                // Before the handle is created the getter returns null without caching anything,
                // so members that dereference OleManager directly throw a NullReferenceException
                // if they are called too early.
                if (oleManager == null && IsHandleCreated)
                {
                    oleManager = new EmbeddedControlManager(this);
                }

                return oleManager;
            }
        }

        #region 控件初始化
        /// <summary>
        /// 使用默认表情类型初始化控件
        /// </summary>
        /// <param name="defaultEmotions">系统默认的表情</param>
        public void Initialize(Dictionary<uint, Image> defaultEmotions)
        {
            // A null argument becomes an empty dictionary, so later lookups fail as missing keys
            // rather than on a null reference.
            this.m_cachedEmotions = defaultEmotions ?? new Dictionary<uint, Image>();
        }
        #endregion

        #region Ole接口
        /// <summary>
        /// 向控件中插入可视对象
        /// </summary>
        /// <param name="_oCtrl">可视对象</param>
        public void InsertControl(Control _oCtrl)
        {
            OleManager.InsertControl(_oCtrl);
        }

        /// <summary>
        /// dwUser is stored with the embedded object and read back by GetContent, Clear and
        /// ListControl-style walks to tell foreign images (10000) from emotions.
        /// </summary>
        public void InsertControl(Control _oCtrl, int _nPostion, uint dwUser)
        {
            OleManager.InsertControl(_oCtrl, _nPostion, dwUser);
        }
        /// <summary>
        /// 插入内置emotion控件
        /// </summary>
        /// <param name="emotionID">内置emotion控件的编号</param>
        public void InsertDefaultEmotion(uint emotionID)
        {
            // Defaults to the end of the text rather than the caret.
            InsertDefaultEmotion(emotionID, base.TextLength);
        }

        /// <summary>
        /// 插入内置emotion控件
        /// </summary>
        /// <param name="emotionID">内置emotion控件的编号</param>
        public void InsertDefaultEmotion(uint emotionID, int position)
        {
            try
            {
                // The indexer throws for an unknown ID; the catch below turns that into a message
                // box, and nothing is inserted.
                Image _img = m_cachedEmotions[emotionID];
                GifBox gif = new GifBox();
                gif.Cursor = Cursors.Hand;
                gif.BackColor = this.BackColor;
                // The box is sized to the image, capped to the control's width by LimitImageSize.
                gif.Size = LimitImageSize(_img.Size);
                gif.Image = _img;

                // The emotion ID itself is the object's user value, which lets GetContent report
                // the emotion without keeping the image.
                InsertControl(gif, position, emotionID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="image"></param>
        public GifBox InsertImage(Image image)
        {
            return InsertImage(image, base.TextLength);
        }

        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="image"></param>
        public GifBox InsertImage(Image image,int position)
        {
            // The GifBox is created outside the try, so the caller always gets an instance back,
            // even when setup or insertion failed and a message box was shown.
            GifBox gif = new GifBox();
            try
            {
                gif.Cursor = Cursors.Hand;
                gif.BackColor = this.BackColor;
                gif.Size = LimitImageSize(image.Size);
                gif.Image = image;
                // Tag records the insertion position and marks this box as a foreign image;
                // OnDoubleClickPreview uses a non-null Tag to open the image gallery instead of
                // the single-image viewer.
                gif.Tag = position;
                // User value 10000 marks this object as a foreign image for GetContent, Clear and
                // the double-click preview.
                InsertControl(gif, position, 10000);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return gif;
        }

        /// <summary>
        /// Caps a width to the control width minus 20 pixels while keeping the aspect ratio, and
        /// leaves narrower sizes untouched. For example, in a 300-pixel-wide control an image of
        /// 560x400 gives maxWidth 280 and height 280*400/560 = 200, so the result is 280x200. The
        /// integer division rounds the height down.
        /// </summary>
        private Size LimitImageSize(Size s)
        {
            int maxWidth = 0, maxHeight = 0;
            maxWidth = this.Width - 20;
            if (s.Width > maxWidth)
            {
                maxHeight = maxWidth * s.Height / s.Width;
                return new Size(maxWidth, maxHeight);
            }
            return s;
        }
        #region Richtxt请求的简化函数

        /// <summary>
        /// 追加RTF
        /// </summary>
        /// <param name="_rtf">待追加的RTF内容</param>
        public void AppendRtf(string _rtf)
        {
            try
            {
                // Collapsing the selection at the end makes the SelectedRtf assignment append
                // rather than replace.
                this.Select(this.TextLength, 0);
                this.SelectedRtf = _rtf;
                // Update forces a repaint before the caret is moved.
                this.Update();
                // The RTF string length is at least the text length, so this places the caret past
                // the end of the appended content.
                this.Select(this.Rtf.Length, 0);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// 获取当前内容
        /// </summary>
        /// <returns></returns>
        public ChatBoxContent GetContent()
        {
            // Builds a ChatBoxContent from the plain text, font and colour, then adds one entry
            // per embedded object. Each object's character position goes into PicturePositions;
            // objects with user value 10000 add their GifBox image as a foreign image, and all
            // others add an emotion with the user value as its ID. This needs the handle to exist,
            // because OleManager is used directly.
            ChatBoxContent cbc = default(ChatBoxContent);
            List<REOBJECT> _listRObj = null;
            int i = 0;
            uint pos = 0;
            cbc = new ChatBoxContent(this.Text, this.Font,this.ForeColor);
            _listRObj = OleManager.GetObjects();
            GifBox gif = null;
            for (i = 0 ; i < _listRObj.Count ; i++)
            {
                // Each embedded object occupies one character of Text, so these positions index
                // into cbc's text.
                pos = (uint) _listRObj[i].posistion;
                cbc.PicturePositions.Add(pos);
                if (_listRObj[i].dwUser == 10000)
                {
                    // The OLE object's IUnknown is resolved back to the managed GifBox that was
                    // inserted, to recover its image.
                    gif = (GifBox) Marshal.GetObjectForIUnknown(_listRObj[i].poleobj);
                    cbc.AddForeignImage(pos, gif.Image);
                }
                else
                {
                    cbc.AddEmotion(pos, _listRObj[i].dwUser);
                }
            }
            return cbc;
        }
        /// <summary>
        /// 在文本末尾追加富文本
        /// </summary>
        /// <param name="textContent">富文本内容</param>
        /// <param name="font">附加字体</param>
        /// <param name="color">附加颜色</param>
        public void AppendRichText(string textContent, Font font, Color color)
        {
            try
            {
                // Remembering the old length gives the start of the appended span, so only the new
                // text receives the colour and font.
                int i = this.Text.Length;
                if (textContent != null)
                {

                    this.AppendText(textContent);//改变文本值
                }
                // With null text the selection is empty, so the colour and font set below become
                // the typing format at the end.
                this.Select(i, textContent == null ? 0 : textContent.Length);//选中追加的文本
                this.SelectionColor = color;//文本颜色
                if (font != null)
                    this.SelectionFont = font;//字体
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// 附加ChatBoxContent
        /// </summary>
        /// <param name="content">ChatBoxContent对象</param>
        public void AppendChatBoxContent(ChatBoxContent content)
        {
            try
            {
                // Content with null text is skipped entirely; no colour or font is applied.
                if (content == null || content.Text == null)
                {
                    return;
                }
                int tp = this.Text.Length;
                // Without an emotion dictionary the text is appended as is and any foreign images
                // are not reinserted.
                if (content.EmotionDictionary != null)
                {
                    // Text holds one placeholder character at each picture position. These are
                    // stripped, the text is appended, and then each picture is inserted at its
                    // original offset from tp so that it takes the placeholder's place.
                    string rtfStr = content.Text;
                    List<uint> emotionPositions = new List<uint>(content.EmotionDictionary.Keys);
                    List<uint> picPosition = new List<uint>();
                    picPosition.AddRange(emotionPositions);
                    foreach (uint pictKey in content.ForeignImageDictionary.Keys)
                    {
                        picPosition.Add(pictKey);
                    }
                    // Removal runs from the highest position down so that deleting one placeholder
                    // does not shift the indices of the ones before it. For example, with pictures
                    // at 2 and 4 in "ab#c#", removing 4 and then 2 leaves "abc".
                    picPosition.Sort();
                    for (int i = picPosition.Count - 1 ; i >= 0 ; i--)
                    {
                        rtfStr = rtfStr.Remove((int) picPosition[i], 1);
                    }
                    this.AppendText(rtfStr);
                    // Insertion runs in ascending order, so each inserted object restores one
                    // character before the next position is used. Continuing the example,
                    // inserting at tp+2 and then tp+4 rebuilds "ab[pic]c[pic]".
                    for (int i = 0 ; i < picPosition.Count ; i++)
                    {
                        uint pos = picPosition[i];
                        // A position in both dictionaries is treated as an emotion.
                        if (emotionPositions.Contains(pos))
                        {
                            InsertDefaultEmotion(content.EmotionDictionary[pos], (int) (tp + pos));
                        }
                        else
                        {
                            InsertImage(content.ForeignImageDictionary[pos], (int) (tp + pos));
                        }
                    }
                }
                else
                {
                    this.AppendText(content.Text);
                }
                // The range from tp spans content.Text.Length, the length including placeholders,
                // which matches the appended text plus the inserted objects.
                this.Select(tp, content.Text.Length);
                this.SelectionColor = content.Color;
                if (content.Font != null)
                    this.SelectionFont = content.Font;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// 清空消息记录
        /// </summary>
        public void Clear()
        {
            try
            {
                // Foreign-image GifBoxes are disposed before the text is cleared; objects with any
                // other user value are skipped here and are only removed by base.Clear.
                List<REOBJECT> _listRObj = OleManager.GetObjects();
                int i;//资源迭代变量
                GifBox pCtl = null;
                for (i = 0 ; i < _listRObj.Count ; i++)
                {
                    if (_listRObj[i].dwUser != 10000) continue;
                    pCtl = (GifBox) Marshal.GetObjectForIUnknown(_listRObj[i].poleobj);
                    pCtl.Dispose();
                }
                // Clears the text, which also drops the embedded objects. Any failure along the
                // way is shown in a message box.
                base.Clear();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        #endregion
        #endregion
        #endregion
        #endregion

        #region 默认控件功能代码
        /// <summary>
        /// 创建菜单
        /// </summary>
        private void CreateMenu()
        {
            // Builds the four context menus: text input, picture, output-area clear, and
            // copy-selected-text. All are owned by one container, and each item's Click is wired
            // to its handler. OnMouseDownControl later assigns one of them to ContextMenuStrip.
            this.components = new System.ComponentModel.Container();
            this.textBoxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.insertImageMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.picMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyPicMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsPicMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.viewPicMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.clearPicMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.outputMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.copyTextStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyTextMenu = new System.Windows.Forms.ToolStripMenuItem();
            // Layout is suspended on every strip while items are added and resumed together at the
            // end.
            this.textBoxMenu.SuspendLayout();
            this.picMenu.SuspendLayout();
            this.outputMenu.SuspendLayout();
            this.copyTextStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxMenu
            // 
            this.textBoxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyMenu,
            this.pasteMenu,
            this.insertImageMenu});
            this.textBoxMenu.Name = "textBoxMenu";
            this.textBoxMenu.Size = new System.Drawing.Size(125, 70);
            // 
            // copyMenu
            // 
            this.copyMenu.Name = "copyMenu";
            this.copyMenu.Size = new System.Drawing.Size(124, 22);
            this.copyMenu.Text = "复制(&C)";
            this.copyMenu.Click += new System.EventHandler(this.copyMenu_Click);
            // 
            // copyAllMenu
            // 
            this.pasteMenu.Name = "copyAllMenu";
            this.pasteMenu.Size = new System.Drawing.Size(124, 22);
            this.pasteMenu.Text = "粘贴(&V)";
            this.pasteMenu.Click += new System.EventHandler(this.pasteMenu_Click);
            // 
            // cleanMenu
            // 
            this.insertImageMenu.Name = "cleanMenu";
            this.insertImageMenu.Size = new System.Drawing.Size(124, 22);
            this.insertImageMenu.Text = "插入图片(&I)";
            this.insertImageMenu.Click += new System.EventHandler(this.insertImageMenu_Click);
            // 
            // cmStripMenuPic
            // 
            this.picMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyPicMenu,
            this.saveAsPicMenu,
            this.viewPicMenu,
            this.clearPicMenu});
            this.picMenu.Name = "cmStripMenu";
            this.picMenu.Size = new System.Drawing.Size(137, 92);
            // 
            // copyPicMenu
            // 
            this.copyPicMenu.Name = "copyPicMenu";
            this.copyPicMenu.Size = new System.Drawing.Size(136, 22);
            this.copyPicMenu.Text = "复制(&C)";
            this.copyPicMenu.Click += new System.EventHandler(this.copyPicMenu_Click);
            // 
            // saveAsPic
            // 
            this.saveAsPicMenu.Name = "saveAsPic";
            this.saveAsPicMenu.Size = new System.Drawing.Size(136, 22);
            this.saveAsPicMenu.Text = "另存为(&A)";
            this.saveAsPicMenu.Click += new System.EventHandler(this.saveAsPicMenu_Click);
            // 
            // viewBigPic
            // 
            this.viewPicMenu.Name = "viewBigPic";
            this.viewPicMenu.Size = new System.Drawing.Size(136, 22);
            this.viewPicMenu.Text = "查看图片";
            this.viewPicMenu.Click += new System.EventHandler(this.viewPicMenu_Click);
            // 
            // 插入图片ToolStripMenuItem
            // 
            this.clearPicMenu.Name = "插入图片ToolStripMenuItem";
            this.clearPicMenu.Size = new System.Drawing.Size(136, 22);
            this.clearPicMenu.Text = "清空";
            this.clearPicMenu.Click += new System.EventHandler(this.clearPicMenu_Click);
            // 
            // cmStrip
            // 
            this.outputMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearMenu});
            this.outputMenu.Name = "cmStrip";
            this.outputMenu.Size = new System.Drawing.Size(101, 26);
            // 
            // 清空ToolStripMenuItem
            // 
            this.clearMenu.Name = "清空ToolStripMenuItem";
            this.clearMenu.Size = new System.Drawing.Size(100, 22);
            this.clearMenu.Text = "清空";
            this.clearMenu.Click += new System.EventHandler(this.clearMenu_Click);
            // 
            // cmStripCopy
            // 
            this.copyTextStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyTextMenu});
            this.copyTextStrip.Name = "cmStripCopy";
            this.copyTextStrip.Size = new System.Drawing.Size(101, 26);
            // 
            // copyTextMenu
            // 
            this.copyTextMenu.Name = "copyTextMenu";
            this.copyTextMenu.Size = new System.Drawing.Size(100, 22);
            this.copyTextMenu.Text = "复制(&C)";
            this.copyTextMenu.Click += new System.EventHandler(this.copyTextMenu_Click);
            this.textBoxMenu.ResumeLayout(false);
            this.picMenu.ResumeLayout(false);
            this.outputMenu.ResumeLayout(false);
            this.copyTextStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region 菜单事件代码
        /// <summary>
        /// 复制选中的图片或文本
        /// </summary>
        private void copyMenu_Click(object sender, EventArgs e)
        {
            // Prefers the image picked by the last right-click and otherwise copies the selected
            // text.
            if (selectedImage != null)
                Clipboard.SetImage(selectedImage);
            else
                Clipboard.SetText(this.SelectedText);
        }
        /// <summary>
        /// 复制选中文本
        /// </summary>
        private void copyTextMenu_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.SelectedText);
        }
        /// <summary>
        /// 复制图片
        /// </summary>
        private void copyPicMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // selectedImage is set only when the picture menu was opened over a GifBox.
                Clipboard.SetImage(selectedImage);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// 另存图片
        /// </summary>
        private void saveAsPicMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // The extension and save format follow whether the image is a GIF, so animated
                // GIFs are written as GIF and every other image as JPEG.
                bool isGif = ImageHelper.IsGif(selectedImage);
                string ext = isGif ? ".gif" : ".jpg";
                // A null path means the dialog was cancelled, and nothing is saved.
                string filePath = ShowSaveFileDialog("另存为", "图片" + ext, null);
                if (filePath == null)
                    return;
                ImageFormat format = isGif ? ImageFormat.Gif : ImageFormat.Jpeg;
                ImageHelper.Save(selectedImage, filePath, format);
                MessageBox.Show("保存成功");
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        private void pasteMenu_Click(object sender, EventArgs e)
        {
            // A read-only box ignores the paste command entirely.
            if (!this.ReadOnly)
            {
                try
                {
                    // A clipboard image is inserted as a foreign image at the end of the text and
                    // returns early, so text is pasted only when no image is present.
                    if (Clipboard.ContainsImage())
                    {
                        Image img = Clipboard.GetImage();
                        if (img != null)
                        {
                            InsertImage(img);
                        }
                        return;
                    }//这里是为了支持图片的粘贴

                    //进行默认的文本粘贴
                    this.Paste();
                }
                catch (Exception ce)
                {
                    MessageBox.Show(ce.Message);
                }
            }
        }
        /// <summary>
        /// 插入图片
        /// </summary>
        private void insertImageMenu_Click(object sender, EventArgs e)
        {
            if (!this.ReadOnly)
            {
                try
                {
                    // Limits the dialog to the four listed extensions; null comes back on cancel.
                    string filePath = ShowOpenFileDialog("选择图片", null, ".jpg", ".gif", ".png", ".bmp");
                    if (filePath != null)
                    {
                        // Image.FromFile keeps the file open for as long as the image lives.
                        Image _img = Image.FromFile(filePath);

                        InsertImage(_img);
                    }
                }
                catch (Exception se)
                {
                    MessageBox.Show(se.Message);
                }
            }

        }

        /// <summary>
        /// 在默认浏览器打开链接
        /// </summary>
        private void OnLinkClicked(object sender, LinkClickedEventArgs e)
        {
            Uri uri;
            // Only absolute URIs are acted on, and anything that fails to parse is ignored.
            if (!Uri.TryCreate(e.LinkText, UriKind.Absolute, out uri))
                return;
            // http and https links go to the default handler. Local file links open Explorer with
            // the file selected; paths containing a double quote are skipped because the path is
            // wrapped in quotes inside the argument string.
            if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
            {
                Process.Start(uri.AbsoluteUri);
            }
            else if (uri.IsFile && uri.LocalPath.IndexOf('"') < 0)
            {
                //本地文件链接在资源管理器中定位显示
                Process.Start("explorer.exe", "/select,\"" + uri.LocalPath + "\"");
            }
        }

        /// <summary>
        /// Ctrl+V粘贴剪贴板中的图片
        /// </summary>
        private void OnKeyDownPaste(object sender, KeyEventArgs e)
        {
            // Handles only Ctrl+V with an image on the clipboard in an editable box; text pastes
            // fall through to the control's own handling.
            if (!this.ReadOnly && e.Control && e.KeyCode == Keys.V && Clipboard.ContainsImage())
            {
                Image img = Clipboard.GetImage();
                if (img != null)
                {
                    InsertImage(img);
                }
                // Marking the key handled stops the control's own paste, so the image is not
                // inserted twice.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 清理整个消息记录
        /// </summary>
        private void clearMenu_Click(object sender, EventArgs e)
        {
            // Both clear menu items run the same Clear, which disposes foreign-image boxes before
            // wiping the text.
            Clear();
        }
        /// <summary>
        /// 清理整个消息记录
        /// </summary>
        private void clearPicMenu_Click(object sender, EventArgs e)
        {
            Clear();
        }
        /// <summary>
        /// 查看图片
        /// </summary>
        private void viewPicMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a non-modal viewer on the image captured at the last right-click.
                ImageForm newEmoj = new ImageForm(selectedImage);
                newEmoj.Show();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }
        #endregion

        #region 辅助函数

        #region 工具函数
        /// <summary>
        /// 弹出文件窗口选择图片
        /// </summary>
        /// <param name="title">窗口标题</param>
        /// <param name="initialDirectory">初始目录</param>
        /// <param name="extendNames">可选择的扩展名</param>
        /// <returns>选择的文件路径，否则返回null</returns>
        private string ShowOpenFileDialog(string title, string initialDirectory, params string[] extendNames)
        {
            // Builds a filter of the form label|patterns; for example ".jpg", ".gif" gives
            // "图片(*.jpg;*.gif)|*.jpg;*.gif". The closing parenthesis is added after the last
            // extension of the first loop.
            StringBuilder sb = new StringBuilder("图片(");
            int i = 0;
            for ( ; i < extendNames.Length ; i++)
            {
                sb.Append("*");
                sb.Append(extendNames[i]);
                if (i < extendNames.Length - 1)
                    sb.Append(";");
                else
                    sb.Append(")");
            }
            sb.Append("|");
            for (i = 0 ; i < extendNames.Length ; i++)
            {
                sb.Append("*");
                sb.Append(extendNames[i]);
                if (i < extendNames.Length - 1)
                    sb.Append(";");
            }
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = sb.ToString();
            dialog.FileName = "";
            dialog.InitialDirectory = initialDirectory;
            if (title != null)
                dialog.Title = title;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return dialog.FileName;
            }
            return null;
        }
        /// <summary>
        /// 弹出文件保存窗口
        /// </summary>
        /// <param name="title">文件保存窗口标题</param>
        /// <param name="defaultName">默认的保存文件名</param>
        /// <param name="initialDirectory">初始目录</param> 
        /// <returns>选择的保存路径，否则返回null</returns>
        private string ShowSaveFileDialog(string title, string defaultName, string initialDirectory)
        {
            string ext = Path.GetExtension(defaultName);
            SaveFileDialog dialog = new SaveFileDialog();
            // The filter is taken from the default name's extension; for example "图片.gif" gives
            // "图片(*.gif)|*.gif".
            dialog.Filter = string.Format("图片(*{0})|*{0}", ext);
            dialog.FileName = defaultName;
            dialog.InitialDirectory = initialDirectory;
            // No overwrite prompt is shown, so choosing an existing file replaces it without
            // asking.
            dialog.OverwritePrompt = false;
            if (title != null)
                dialog.Title = title;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return dialog.FileName;
            }
            return null;
        }

        #endregion

        #region 网格布局函数

        #region 根据位置获取控件(TextBox)
        /// <summary>
        /// 获得选中的控件
        /// </summary>
        /// <returns></returns>
        public Control SelectControl
        {
            // Set by GetControlAtPoint whenever an embedded object sits at or just before the
            // character under the mouse, even if the point then falls outside the object's bounds.
            get;
            set;
        }
        /// <summary>
        /// 保存选中控件左上角坐标
        /// </summary>
        public Point SelectControlPoint
        {
            // Top-left of the matched object in client coordinates; mouse handlers subtract it
            // from the mouse location to get an offset inside the object.
            get;
            set;
        }
        /// <summary>
        /// 当前选择控件的插入位置
        /// </summary>
        public int SelectControlIndex
        {
            // Character index of the matched object, corrected by one when the hit landed on the
            // character after it.
            get;
            set;
        }

        /// <summary>
        /// 获得所有控件列表
        /// </summary>
        /// <returns></returns>
        public List<Control> ListControl
        {
            get
            {
                // The same list instance is cleared and refilled on every read, so a list from an
                // earlier read changes along with it.
                listControl.Clear();
                var list = OleManager.GetObjects();
                for (int i =0 ; i < list.Count ; i++)
                {
                    var obj = list[i];
                    // Every embedded object is cast to Control, which assumes that only controls
                    // were inserted.
                    Control c = (Control) Marshal.GetObjectForIUnknown(obj.poleobj);
                    listControl.Add(c);
                }
                return listControl;
            }
        }
        List<Control> listControl = new List<Control>();//所有控件列表

        /// <summary>
        /// 通过坐标获取控件
        /// </summary>
        /// <returns></returns>
        private Control GetControlAtPoint(Point pt, bool setCursor)
        {
            // Maps a client point to an embedded control. It takes the character under the point
            // and looks for an object at that index or the one before it, because a point on the
            // right half of an object maps to the following character. If the point lies inside
            // the object's rectangle, it returns the control and can select the object's single
            // character.
            int pos = GetCharIndexFromPosition(pt);//获取光标位置
            Point newP = GetPositionFromCharIndex(pos);
            Control q = null;
            bool cross = false;
            var list = OleManager.GetObjects();
            for (int i = 0 ; i < list.Count ; i++)
            {
                // Only the first matching object is used.
                if (list[i].posistion == pos || list[i].posistion + 1 == pos)
                {
                    SelectControl = q = (Control) Marshal.GetObjectForIUnknown(list[i].poleobj);
                    if (list[i].posistion + 1 == pos)
                    {
                        // When the hit is on the character after the object, that character's x is
                        // the object's right edge, so subtracting the width gives its left edge.
                        // For example, an object 40 pixels wide whose next character sits at x=140
                        // starts at x=100.
                        newP = new Point(newP.X - q.Width, newP.Y);
                        cross = true;
                    }
                    SelectControlIndex = cross ? pos - 1 : pos;
                    SelectControlPoint = newP;
                    break;
                }
            }
            if (q == null)
                return null;
            // The character match alone is not enough, because clicks in empty space beside an
            // object also map to it; the rectangle test rejects those.
            Rectangle region = new Rectangle(newP.X, newP.Y, q.Width, q.Height);//判断位置信息
            if (!region.Contains(pt))
                return null;
            if (setCursor)
                Select(cross ? pos - 1 : pos, 1);
            return q;
        }
        #endregion

        private void OnMouseMoveControl(object sender, MouseEventArgs e)
        {
            // Runs only while a button is held, so plain hovering does no hit-testing.
            if (e.Button == MouseButtons.None)
                return;
            Control q = GetControlAtPoint(e.Location, false);
            int w, h;
            Point ptOld, ptNew;
            if (q != null)
            {
                ptOld = SelectControlPoint;
                ptNew = e.Location;
                // The offset from the object's top-left is what RichTxtControl handlers receive
                // instead of the raw mouse location.
                w = ptNew.X - ptOld.X;
                h = ptNew.Y - ptOld.Y;
                if (q is RichTxtControl)//组合控件
                    ((RichTxtControl) q).CtrlMouseMove(this, new Point(w, h), e);
            }
        }

        private void OnMouseDownControl(object sender, MouseEventArgs e)
        {
            // Hit-tests with selection enabled, forwards the press to composite controls, and on a
            // right-click picks which context menu will appear by assigning ContextMenuStrip
            // before the control shows it.
            Control q = GetControlAtPoint(e.Location, true);
            int w, h;
            Point ptOld, ptNew;
            if (q != null)
            {
                ptOld = SelectControlPoint;
                ptNew = e.Location;
                w = ptNew.X - ptOld.X;
                h = ptNew.Y - ptOld.Y;
                if (q is RichTxtControl)//组合控件
                    ((RichTxtControl) q).CtrlMouseDown(this, new Point(w, h), e);
            }

            if (e.Button != MouseButtons.Right)
                return;

            if (_ContextMenuMode == ChatBoxContextMenuMode.None)
            {
                // Mode None removes any menu, so right-clicks show nothing.
                this.ContextMenuStrip = null;
                return;
            }

            GifBox gif = q as GifBox;

            if (_ContextMenuMode == ChatBoxContextMenuMode.ForInput)
            {
                // In input mode a picture counts as the copy target only when no non-blank text is
                // selected.
                if (gif != null && string.IsNullOrEmpty(this.SelectedText.Trim()))
                {
                    selectedImage = gif.Image;
                }
                else
                {
                    selectedImage = null;
                }

                // Copy shows only with a selection, and Insert Image shows only when the box is
                // editable.
                copyMenu.Visible = !string.IsNullOrEmpty(this.SelectedText);
                insertImageMenu.Visible = !this.ReadOnly;
                this.ContextMenuStrip = textBoxMenu;
            }
            else if (_ContextMenuMode == ChatBoxContextMenuMode.ForOutput)
            {
                // Output mode picks the picture menu over a GifBox, the clear menu with no
                // selection, and the copy-text menu otherwise.
                if (gif != null)
                {
                    selectedImage = gif.Image;
                    this.ContextMenuStrip = picMenu;
                }
                else if (string.IsNullOrEmpty(this.SelectedText))
                {
                    selectedImage = null;
                    this.ContextMenuStrip = outputMenu;
                }
                else
                {
                    selectedImage = null;
                    this.ContextMenuStrip = copyTextStrip;
                }
            }
        }

        #endregion

        #endregion
        #endregion
        /// <summary>
        /// 初始化控件
        /// </summary>
        public SkinChatRichTextBox()
        {
            // The menus must exist before any mouse handler can assign them.
            CreateMenu();

            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            // Drag handlers are attached below, but drops stay off until AllowDrop is set to true.
            this.AllowDrop = false;

            this.DragDrop += this.OnFileDragDrop;
            this.DragEnter += this.OnFileDragEnter;

            //控件和控件的一些事件挂接
            this.KeyDown += this.OnKeyDownPaste;
            this.MouseDown += this.OnMouseDownControl;
            this.MouseMove += this.OnMouseMoveControl;
            this.SizeChanged += this.OnSizeChangedResize;
            this.DoubleClick += this.OnDoubleClickPreview;

            this.LinkClicked += this.OnLinkClicked;
        }

        #region 窗口重绘
        private void OnSizeChangedResize(object sender, EventArgs e)
        {
            // A resize can arrive before the handle exists, when OleManager is still null.
            if (OleManager == null)
                return;
            var list = OleManager.GetObjects();
            for (int i = 0 ; i < list.Count ; i++)
            {
                var obj = list[i];
                Control c = (Control) Marshal.GetObjectForIUnknown(obj.poleobj);
                if (c is GifBox)
                {
                    GifBox gif = (GifBox) c;
                    // Reapplies the width cap against the new control width, starting from the
                    // original image size, so boxes can grow back as well as shrink.
                    gif.Size = LimitImageSize(gif.Image.Size);
                }
            }
        }
        #endregion

        /// <summary>
        /// 双击图片预览
        /// </summary>
        private void OnDoubleClickPreview(object sender, EventArgs e)
        {
            try
            {
                // Each exit path below leaves the double-click without effect, and exceptions end
                // in a message box.
                if (!_PopoutImageWhenDoubleClick) return;

                // The event argument is used only when it carries a mouse location.
                MouseEventArgs em = e as MouseEventArgs;
                if (em == null)
                {
                    return;
                }
                Control q = GetControlAtPoint(em.Location, true);
                if (q is GifBox)//组合控件
                {
                    GifBox gif = q == null ? null : (GifBox) q;
                    if (gif == null) return;

                    // Tag is set only by InsertImage, so a tagged box is a foreign image and opens
                    // the gallery, while an emotion falls through to the single-image viewer.
                    if (gif.Tag != null)
                    {
                        int i = 0;
                        List<Image> imgs = new List<Image>();
                        foreach (var kvp in GetContent().ForeignImageDictionary)
                        {
                            // The starting index is the position in enumeration order of the
                            // foreign image whose key equals the Tag; if none matches, the gallery
                            // opens at index 0.
                            if (uint.Parse(gif.Tag.ToString()) == kvp.Key)
                            {
                                i = imgs.Count;
                            }
                            imgs.Add(kvp.Value);
                        }
                        // An already open gallery window with this title is reused and refreshed
                        // with the new list and index rather than a second one being opened.
                        IntPtr hdForm = NativeMethods.FindWindow(null, "我收藏的图片");
                        if (hdForm != IntPtr.Zero)
                        {
                            // Assumes the found window belongs to this process and is an
                            // FrmPrintscreen.
                            FrmPrintscreen frmPs = (FrmPrintscreen) Control.FromHandle(hdForm);
                            frmPs.ListImg = imgs;
                            frmPs.Index = i;
                            frmPs.Activate();
                        }
                        else
                        {
                            FrmPrintscreen frmPs = new FrmPrintscreen(imgs, i);
                            frmPs.Show(this);
                        }
                    }
                    else
                    {
                        // Emotions open in a standalone viewer with no owner.
                        ImageForm newEmoj = new ImageForm(gif.Image);
                        newEmoj.Show();
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
          
        }

        #region 内置结构定义
        /// <summary>
        /// Managed mirror of the Win32 CHARFORMAT2 structure, marshalled by SetSelectionStyle and
        /// GetSelectionStyle. Field order, types and the 32-character face name must stay as they
        /// are, because cbSize and every field offset come from this layout.
        /// </summary>
        private struct CharFormat2
        {
            public uint cbSize;
            public uint dwMask;
            public uint dwEffects;
            public int yHeight;
            public int yOffset;
            public int crTextColor;
            public byte bCharSet;
            public byte bPitchAndFamily;
            /// <summary>
            /// Marshalled inline as exactly 32 characters, matching the fixed face-name buffer of
            /// the native structure.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szFaceName;
            public ushort wWeight;
            public ushort wKerning;
            public int crBackColor;
            public int lcid;
            public int dwReserved;
            public short sStyle;
            public short sSpacing;
            public byte bUnderlineType;
            public byte bAnimation;
            public byte bRevAuthor;
            public byte bReserved1;
        }
        #endregion

    }
}
