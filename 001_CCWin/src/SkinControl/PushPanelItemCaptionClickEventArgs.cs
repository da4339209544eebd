/*
 * Event data that carries the PushPanelItem whose caption was clicked; Item stays null until set.
 */
using CCWin.SkinClass;
using System;

namespace CCWin.SkinControl
{
    public class PushPanelItemCaptionClickEventArgs : EventArgs
    {
        private PushPanelItem _item = null;
        public PushPanelItem Item { get => _item; set => _item = value; }
    }
}
