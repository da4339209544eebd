using System.Collections.Generic;
using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 带一个参数的回调。
    /// </summary>
    public delegate void CbGeneric<T>(T arg);

    /// <summary>
    /// 聊天框快捷菜单的模式。
    /// </summary>
    public enum ChatBoxContextMenuMode
    {
        None = 0,   //没有快捷菜单
        ForInput,   //输入框:复制、粘贴、插入图片
        ForOutput   //消息记录:图片的复制、另存为、查看,文本的复制,清空
    }

    /// <summary>
    /// 聊天框的内容:文本、字体、颜色,以及文本中表情与外来图片的位置。
    /// </summary>
    public class ChatBoxContent
    {
        public ChatBoxContent(string text, Font font, Color color)
        {
            this.Text = text;
            this.Font = font;
            this.Color = color;
            this.EmotionDictionary = new Dictionary<uint, uint>();
            this.ForeignImageDictionary = new Dictionary<uint, Image>();
            this.PicturePositions = new List<uint>();
        }

        public string Text { get; set; }

        public Font Font { get; set; }

        public Color Color { get; set; }

        /// <summary>
        /// 表情:位置 -> 表情编号
        /// </summary>
        public Dictionary<uint, uint> EmotionDictionary { get; set; }

        /// <summary>
        /// 外来图片:位置 -> 图片
        /// </summary>
        public Dictionary<uint, Image> ForeignImageDictionary { get; set; }

        /// <summary>
        /// 所有图片(表情与外来图片)的位置
        /// </summary>
        public List<uint> PicturePositions { get; set; }

        public void AddForeignImage(uint position, Image image)
        {
            this.ForeignImageDictionary.Add(position, image);
        }

        public void AddEmotion(uint position, uint emotionId)
        {
            this.EmotionDictionary.Add(position, emotionId);
        }
    }
}
