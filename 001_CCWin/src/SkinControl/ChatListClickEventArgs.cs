/*
 * Wraps one chat list sub-item so it can be passed along as a read-only value.
 */
namespace CCWin.SkinControl
{
    public class ChatListClickEventArgs
    {
        private ChatListSubItem mSelectSubItem;
        public ChatListSubItem SelectSubItem
        {
            get { return this.mSelectSubItem; }
        }
        /// <summary>
        /// The item is stored as given, null included, and has no setter to change it later.
        /// </summary>
        public ChatListClickEventArgs(ChatListSubItem selectsubitem)
        {
        	mSelectSubItem = selectsubitem;
        }
    }
}
