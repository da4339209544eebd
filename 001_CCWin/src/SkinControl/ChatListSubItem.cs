/*
 * Holds one chat-list entry's display name and head image, and setting either of them invalidates
 * the list box reached through the owning group.
 */
using System.ComponentModel;
using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 好友列表的子项(好友):显示头像与名称。
    /// </summary>
    [TypeConverter(typeof(ChatListSubItemConverter))]
    public class ChatListSubItem
    {
        private string displayName;
        private Image headImage;

        public ChatListSubItem()
        {
        }

        public ChatListSubItem(string displayName)
        {
            this.displayName = displayName;
        }

        [Description("显示的名称。")]
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; Redraw(); }
        }

        [Description("头像。")]
        public Image HeadImage
        {
            get { return headImage; }
            set { headImage = value; Redraw(); }
        }

        /// <summary>
        /// 所在的分组
        /// </summary>
        [Browsable(false)]
        public ChatListItem OwnerListItem { get; internal set; }

        private void Redraw()
        {
            // Both links must be present: ChatListSubItemCollection sets the group on insertion,
            // and the group's list box is set separately. If either is null, the change is stored
            // but nothing repaints.
            if (OwnerListItem != null && OwnerListItem.OwnerChatListBox != null)
                OwnerListItem.OwnerChatListBox.Invalidate();
        }
    }
}
