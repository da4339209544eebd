/*
 * Carries the skin form that is active after a theme switch; the constructor fixes it and it is
 * only read afterwards.
 */
namespace CCWin
{
    /// <summary>
    /// 皮肤切换时触发
    /// </summary>
    public partial class ThemeEventArgs
    {
        public ThemeEventArgs(TalteNiaMain afterTheme)
        {
            ThemeEventArgs.InitializeInstance(this);
            this.afterTheme = afterTheme;
        }

        /// <summary>
        /// 切换后
        /// </summary>
        public TalteNiaMain AfterTheme
        {
            get
            {
                return this.afterTheme;
            }
        }

        private TalteNiaMain afterTheme;
    }
}
