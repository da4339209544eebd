using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace CCWin
{
    public class MessageBoxArgs
    {
        #region fields

        private IWin32Window owner;
        private string text;
        private string caption;
        private MessageBoxButtons buttons;
        private Icon icon;
        private MessageBoxDefaultButton defaultButton;

        #endregion

        #region constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        
        public MessageBoxArgs()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        
        public MessageBoxArgs(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, Icon icon, MessageBoxDefaultButton defaultButton)
        {
            this.owner = owner;
            this.text = text;
            this.caption = caption;
            this.buttons = buttons;
            this.icon = icon;
            this.defaultButton = defaultButton;
        }

        #endregion

        #region public properties

        public IWin32Window Owner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            
            get
            {
                return owner;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            
            set
            {
                owner = value;
            }
        }

        public string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            
            get
            {
                return text;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            
            set
            {
                text = value;
            }
        }

        public string Caption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            
            get
            {
                return caption;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            
            set
            {
                caption = value;
            }
        }

        public MessageBoxButtons Buttons
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            
            get
            {
                return buttons;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            
            set
            {
                buttons = value;
            }
        }

        public Icon Icon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            
            get
            {
                return icon;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            
            set
            {
                icon = value;
            }
        }

        public MessageBoxDefaultButton DefaultButton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            
            get
            {
                return defaultButton;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            
            set
            {
                defaultButton = value;
            }
        }

        #endregion
    }
}
