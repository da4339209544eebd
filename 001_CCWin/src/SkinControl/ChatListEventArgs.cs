/*
 * Carries two chat list sub-items as read-only event data: the one under the mouse and the
 * selected one.
 */
namespace CCWin.SkinControl {
	public class ChatListEventArgs{
		/// <summary>
		/// Stores both arguments unchecked, so either property returns null if it was given null.
		/// </summary>
		public ChatListEventArgs(ChatListSubItem mouseonsubitem, ChatListSubItem selectsubitem) {
			mouseOnSubItem=mouseonsubitem;
			selectSubItem=selectsubitem;
		}
		private ChatListSubItem mouseOnSubItem;
		public ChatListSubItem MouseOnSubItem {
			get { return mouseOnSubItem; }
		}
		private ChatListSubItem selectSubItem;
		public ChatListSubItem SelectSubItem {
			get { return selectSubItem; }
		}
	}
}
