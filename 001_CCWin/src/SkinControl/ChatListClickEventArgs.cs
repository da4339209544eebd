namespace CCWin.SkinControl
{
    public class ChatListClickEventArgs
    {
        private ChatListSubItem mSelectSubItem;
        public ChatListSubItem SelectSubItem
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.mSelectSubItem; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ChatListClickEventArgs(ChatListSubItem selectsubitem)
        {
        	mSelectSubItem = selectsubitem;
        }
    }
}
