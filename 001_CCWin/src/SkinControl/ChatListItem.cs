/*
 * Models one collapsible group of a chat list and the collection of entries inside it. Each group
 * creates its own ChatListSubItemCollection, which sets every inserted or replaced entry's
 * OwnerListItem to the group. Changing Text or IsOpen, or adding, replacing, removing or clearing
 * entries, calls Redraw. Redraw invalidates the ChatListBox held in OwnerChatListBox. Until that
 * property is set, these changes repaint nothing.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 好友列表的分组:可展开、收起,组内是好友(ChatListSubItem)。
    /// </summary>
    public class ChatListItem
    {
        private string text;
        private bool isOpen;
        private ChatListSubItemCollection subItems;

        public ChatListItem()
        {
            // The collection keeps a back reference to this group, so it is built in the
            // parameterless constructor, which the text constructor chains to.
            subItems = new ChatListSubItemCollection(this);
        }

        public ChatListItem(string text) : this()
        {
            this.text = text;
        }

        [Description("分组的名称。")]
        public string Text
        {
            get { return text; }
            set { text = value; Redraw(); }
        }

        [Description("分组是否展开。")]
        public bool IsOpen
        {
            get { return isOpen; }
            set { isOpen = value; Redraw(); }
        }

        /// <summary>
        /// 组内的好友
        /// </summary>
        public ChatListSubItemCollection SubItems
        {
            get { return subItems; }
        }

        /// <summary>
        /// 所在的列表(由 ChatListItemCollection 设置)
        /// </summary>
        [Browsable(false)]
        public ChatListBox OwnerChatListBox { get; set; }

        internal void Redraw()
        {
            if (OwnerChatListBox != null)
                OwnerChatListBox.Invalidate();
        }
    }

    /// <summary>
    /// 分组内好友的集合:增删时设置好友的所在分组并重绘列表。
    /// </summary>
    public class ChatListSubItemCollection : Collection<ChatListSubItem>
    {
        private ChatListItem owner;

        internal ChatListSubItemCollection(ChatListItem owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, ChatListSubItem item)
        {
            // The owner is set before the base insert, so once the entry is stored it can already
            // reach the list box through its group.
            item.OwnerListItem = owner;
            base.InsertItem(index, item);
            owner.Redraw();
        }

        protected override void SetItem(int index, ChatListSubItem item)
        {
            item.OwnerListItem = owner;
            base.SetItem(index, item);
            owner.Redraw();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner.Redraw();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.Redraw();
        }
    }
}
