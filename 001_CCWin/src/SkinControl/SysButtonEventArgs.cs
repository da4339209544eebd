/*
 * Wraps one CmSysButton as event data; the constructor stores it through the settable property.
 */
namespace CCWin.SkinControl
{
    public class SysButtonEventArgs//系统按钮参数
    {
        private CmSysButton _SysButton;
        public SysButtonEventArgs(CmSysButton sysButton)
        {
            SysButton = sysButton;
        }
        public CmSysButton SysButton
        {
            get { return _SysButton; }
            set { _SysButton = value; }
        }
    }
}
