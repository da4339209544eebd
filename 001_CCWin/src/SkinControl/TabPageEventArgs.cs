/*
 * Wraps the tab page being closed in a cancelable event argument and declares two handler
 * delegates that take it.
 */
namespace CCWin.SkinControl
{
    /// <summary>
    /// 关闭选项卡时的事件数据
    /// </summary>
    public class TabPageEventArgs : System.ComponentModel.CancelEventArgs
    {

        /// <summary>
        /// 获取要关闭的选项卡
        /// </summary>
        public System.Windows.Forms.TabPage ColseTabPage { get; private set; }

        /// <summary>
        /// 初始化 TabPageEventArgs 类的新实例
        /// </summary>
        /// <param name="ColseTabPage">要关闭的选项卡</param>
        public TabPageEventArgs(System.Windows.Forms.TabPage ColseTabPage)
        {
            // The private setter fixes the tab page at construction; Cancel comes from
            // CancelEventArgs and starts false.
            this.ColseTabPage = ColseTabPage;
        }

    }

    /// <summary>
    /// Handlers receive TabPageEventArgs, so they can set e.Cancel to true.
    /// </summary>
    public delegate void ClosingTabePageHandler(object sender, TabPageEventArgs e);

    /// <summary>
    /// Has the same signature as ClosingTabePageHandler, so one method can handle both.
    /// </summary>
    public delegate void ClosedTabePageHandler(object sender, TabPageEventArgs e);
}
