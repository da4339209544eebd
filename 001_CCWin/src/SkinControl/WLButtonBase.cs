/*
 * Tracks the look of a button drawn inside an owner control, moving it between Normal, Hover,
 * Pressed and PressLeave as mouse events arrive. A press that starts inside the button's bounds
 * sets a flag. That flag drives the PressLeave state and decides whether a later release inside
 * the bounds raises OnClick. Changing the state or the text repaints only the button's bounds.
 */
namespace CCWin.SkinControl
{
    using CCWin.SkinClass;
    using System;
    using System.Windows.Forms;

    public abstract class WLButtonBase : WLControlBase
    {
        /// <summary>
        /// Set only when a mouse-down lands inside Bounds, and cleared on leave and on every
        /// release.
        /// </summary>
        private bool _pressed;
        private CCWin.SkinClass.SkinButtonState _state;
        private string _text;

        public WLButtonBase(System.Windows.Forms.Control owner)
            : base(owner)
        {
        }

        protected virtual void OnClick(EventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (base.Bounds.Contains(e.Location))
            {
                this.State = CCWin.SkinClass.SkinButtonState.Pressed;
                this._pressed = true;
            }
            else
            {
                this._pressed = false;
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.State = CCWin.SkinClass.SkinButtonState.Normal;
            this._pressed = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (base.Bounds.Contains(e.Location))
            {
                // Hover is shown only while the owner is not capturing the mouse, so a drag that
                // began elsewhere does not light the button.
                if (this.State == CCWin.SkinClass.SkinButtonState.Normal)
                {
                    if (!base.Owner.Capture)
                    {
                        this.State = CCWin.SkinClass.SkinButtonState.Hover;
                    }
                }
                else if (this.State == CCWin.SkinClass.SkinButtonState.PressLeave)
                {
                    this.State = CCWin.SkinClass.SkinButtonState.Pressed;
                }
            }
            else if (this._pressed)
            {
                this.State = CCWin.SkinClass.SkinButtonState.PressLeave;
            }
            else
            {
                this.State = CCWin.SkinClass.SkinButtonState.Normal;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (base.Bounds.Contains(e.Location))
            {
                this.State = CCWin.SkinClass.SkinButtonState.Hover;
                // A press that began outside and is released inside only sets Hover and raises no
                // click.
                if (this._pressed)
                {
                    this.OnClick(EventArgs.Empty);
                }
            }
            else
            {
                this.State = CCWin.SkinClass.SkinButtonState.Normal;
            }
            this._pressed = false;
        }

        public bool Capture =>
            this._pressed;

        public CCWin.SkinClass.SkinButtonState State
        {
            get => 
                this._state;
            set
            {
                // Assigning the current value again causes no repaint.
                if (this._state != value)
                {
                    this._state = value;
                    base.Invalidate(base.Bounds);
                }
            }
        }

        public string Text
        {
            get => 
                this._text;
            set
            {
                // String inequality compares contents, so an equal new string does not repaint.
                if (this._text != value)
                {
                    this._text = value;
                    base.Invalidate(base.Bounds);
                }
            }
        }
    }
}
