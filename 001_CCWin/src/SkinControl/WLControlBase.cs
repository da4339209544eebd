using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 无窗口控件的基类:画在所属控件(Owner)上,Bounds 用所属控件的坐标;
    /// 所属控件的绘制与鼠标事件转给它。
    /// </summary>
    public abstract class WLControlBase
    {
        private Control _owner;
        private Rectangle _bounds;
        private bool _enabled = true;
        private bool _visible = true;

        public WLControlBase(Control owner)
        {
            _owner = owner;
            owner.Paint += new PaintEventHandler(Owner_Paint);
            owner.MouseDown += delegate(object sender, MouseEventArgs e) { if (CanAct) OnMouseDown(e); };
            owner.MouseMove += delegate(object sender, MouseEventArgs e) { if (CanAct) OnMouseMove(e); };
            owner.MouseUp += delegate(object sender, MouseEventArgs e) { if (CanAct) OnMouseUp(e); };
            owner.MouseLeave += delegate(object sender, EventArgs e) { if (CanAct) OnMouseLeave(new MouseEventArgs(MouseButtons.None, 0, -1, -1, 0)); };
        }

        private bool CanAct
        {
            get { return _visible && _enabled; }
        }

        private void Owner_Paint(object sender, PaintEventArgs e)
        {
            if (!_visible || !e.ClipRectangle.IntersectsWith(_bounds))
                return;
            OnPaintBackground(e.Graphics, e.ClipRectangle);
            OnPaintBorder(e.Graphics, e.ClipRectangle);
            OnPaintContent(e.Graphics, e.ClipRectangle);
        }

        /// <summary>
        /// 所属控件
        /// </summary>
        public Control Owner
        {
            get { return _owner; }
        }

        /// <summary>
        /// 在所属控件中的位置与大小
        /// </summary>
        public Rectangle Bounds
        {
            get { return _bounds; }
            set
            {
                if (_bounds == value)
                    return;
                Rectangle old = _bounds;
                _bounds = value;
                Invalidate(old);
                Invalidate(value);
                if (old.Size != value.Size)
                    OnSizeChanged(EventArgs.Empty);
                if (old.Location != value.Location)
                    OnLocationChanged(EventArgs.Empty);
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                OnEnabledChanged(EventArgs.Empty);
                Invalidate();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                Invalidate();
            }
        }

        public void Invalidate()
        {
            Invalidate(_bounds);
        }

        public void Invalidate(Rectangle rect)
        {
            _owner.Invalidate(rect);
        }

        protected virtual void OnMouseDown(MouseEventArgs e) { }
        protected virtual void OnMouseMove(MouseEventArgs e) { }
        protected virtual void OnMouseUp(MouseEventArgs e) { }
        protected virtual void OnMouseLeave(MouseEventArgs e) { }
        protected virtual void OnPaintBackground(Graphics g, Rectangle clipRect) { }
        protected virtual void OnPaintBorder(Graphics g, Rectangle clipRect) { }
        protected virtual void OnPaintContent(Graphics g, Rectangle clipRect) { }
        protected virtual void OnSizeChanged(EventArgs e) { }
        protected virtual void OnLocationChanged(EventArgs e) { }
        protected virtual void OnEnabledChanged(EventArgs e) { }
    }

    /// <summary>
    /// 含有子无窗口控件的无窗口控件。子控件与它共用所属控件,画在它之上。
    /// </summary>
    public abstract class WLContainerBase : WLControlBase
    {
        private List<WLControlBase> _wlControls = new List<WLControlBase>();
        private EventHandlerList _events = new EventHandlerList();

        public WLContainerBase(Control owner)
            : base(owner)
        {
        }

        /// <summary>
        /// 子控件
        /// </summary>
        public List<WLControlBase> WLControls
        {
            get { return _wlControls; }
        }

        protected EventHandlerList Events
        {
            get { return _events; }
        }

        public Size CtlSize
        {
            get { return Bounds.Size; }
        }

        public int CtlLeft
        {
            get { return Bounds.Left; }
        }

        public int CtlTop
        {
            get { return Bounds.Top; }
        }
    }
}
