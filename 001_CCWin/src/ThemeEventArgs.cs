namespace CCWin
{
    /// <summary>
    /// 皮肤切换时触发
    /// </summary>
    public partial class ThemeEventArgs
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.afterTheme;
            }
        }

        private TalteNiaMain afterTheme;
    }
}
