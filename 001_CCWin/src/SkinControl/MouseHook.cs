using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 鼠标按键的状态
    /// </summary>
    public enum ButtonStatus
    {
        None,       //移动
        LeftDown,
        LeftUp,
        RightDown,
        RightUp
    }

    /// <summary>
    /// 鼠标钩子事件的参数
    /// </summary>
    public class MHookEventArgs : EventArgs
    {
        private ButtonStatus buttonStatus;

        public MHookEventArgs(ButtonStatus buttonStatus)
        {
            this.buttonStatus = buttonStatus;
        }

        public ButtonStatus ButtonStatus
        {
            get { return buttonStatus; }
        }
    }

    /// <summary>
    /// 全局鼠标钩子(WH_MOUSE_LL):截屏窗体禁用自身时仍能收到鼠标的移动与按键。
    /// 系统不让装全局钩子时,改为拦截本程序各窗口的鼠标消息。
    /// </summary>
    public class MouseHook : IMessageFilter
    {
        private const int WH_MOUSE_LL = 14;
        private IntPtr hHook = IntPtr.Zero;
        private NativeMethods.HookProc hookProc;   //保存委托,防止被回收
        private bool filtering;

        public delegate void MHookEventHandler(object sender, MHookEventArgs e);

        public event MHookEventHandler MHookEvent;

        /// <summary>
        /// 安装钩子
        /// </summary>
        public bool SetHook()
        {
            if (hHook != IntPtr.Zero || filtering)
                return true;
            hookProc = new NativeMethods.HookProc(HookCallback);
            hHook = NativeMethods.SetWindowsHookEx(WH_MOUSE_LL, hookProc, Marshal.GetHINSTANCE(typeof(MouseHook).Module), 0);
            if (hHook == IntPtr.Zero)
            {
                Application.AddMessageFilter(this);
                filtering = true;
            }
            return true;
        }

        /// <summary>
        /// 卸载钩子
        /// </summary>
        public bool UnLoadHook()
        {
            if (filtering)
            {
                Application.RemoveMessageFilter(this);
                filtering = false;
            }
            if (hHook == IntPtr.Zero)
                return true;
            bool result = NativeMethods.UnhookWindowsHookEx(hHook);
            hHook = IntPtr.Zero;
            return result;
        }

        private IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
                OnMouseMessage(wParam.ToInt32());
            return NativeMethods.CallNextHookEx(hHook, nCode, wParam, lParam);
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (m.Msg >= 0x0200 && m.Msg <= 0x020A)   //WM_MOUSEFIRST..WM_MOUSELAST
                OnMouseMessage(m.Msg);
            return false;
        }

        private void OnMouseMessage(int msg)
        {
            ButtonStatus status;
            switch (msg)
            {
                case 0x0201: status = ButtonStatus.LeftDown; break;
                case 0x0202: status = ButtonStatus.LeftUp; break;
                case 0x0204: status = ButtonStatus.RightDown; break;
                case 0x0205: status = ButtonStatus.RightUp; break;
                default: status = ButtonStatus.None; break;
            }
            if (MHookEvent != null)
                MHookEvent(this, new MHookEventArgs(status));
        }
    }
}
