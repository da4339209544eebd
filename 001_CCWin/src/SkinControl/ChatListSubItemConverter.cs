/*
 * Type converter that keeps ExpandableObjectConverter's expandable property-grid behaviour, adding
 * nothing of its own.
 */
using System.ComponentModel;


namespace CCWin.SkinControl
{
    public class ChatListSubItemConverter : ExpandableObjectConverter
    {

        public ChatListSubItemConverter():base()
        {
        }
    }
}
