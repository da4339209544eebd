/*
 * Carries the settings for one message box (owner window, text, caption, buttons, a custom icon
 * and the default button) as a mutable holder with a constructor that takes all six values at once
 * or properties that are set one by one.
 */
using System.Windows.Forms;
using System.Drawing;

namespace CCWin
{
    public class MessageBoxArgs
    {
        #region fields

        private IWin32Window owner;
        private string text;
        private string caption;
        private MessageBoxButtons buttons;
        /// <summary>
        /// Holds a System.Drawing.Icon object rather than a MessageBoxIcon value, so a reference to
        /// the caller's icon is kept.
        /// </summary>
        private Icon icon;
        private MessageBoxDefaultButton defaultButton;

        #endregion

        #region constructors

        
        /// <summary>
        /// Leaves every field at its default: references are null, Buttons is 0
        /// (MessageBoxButtons.OK) and DefaultButton is 0 (MessageBoxDefaultButton.Button1).
        /// </summary>
        public MessageBoxArgs()
        {
        }

        
        /// <summary>
        /// Stores each argument as given with no null or range checks, so an undefined enum value
        /// is kept unchanged.
        /// </summary>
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
            
            get
            {
                return owner;
            }

            
            set
            {
                owner = value;
            }
        }

        public string Text
        {
            
            get
            {
                return text;
            }

            
            set
            {
                text = value;
            }
        }

        public string Caption
        {
            
            get
            {
                return caption;
            }

            
            set
            {
                caption = value;
            }
        }

        public MessageBoxButtons Buttons
        {
            
            get
            {
                return buttons;
            }

            
            set
            {
                buttons = value;
            }
        }

        public Icon Icon
        {
            
            get
            {
                return icon;
            }

            
            set
            {
                icon = value;
            }
        }

        public MessageBoxDefaultButton DefaultButton
        {
            
            get
            {
                return defaultButton;
            }

            
            set
            {
                defaultButton = value;
            }
        }

        #endregion
    }
}
