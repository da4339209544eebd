/*
 * Carries the background image before and after a background switch; the constructor sets both
 * once and read-only properties expose them.
 */
using System.Drawing;

namespace CCWin
{
    /// <summary>
    /// 背景改变时触发
    /// </summary>
    public partial class BackEventArgs
    {
        public BackEventArgs(Image beforeBack, Image afterBack)
        {
            // Runs the shared instance setup of the partial class before the two images are
            // stored.
            BackEventArgs.InitializeInstance(this);
            this.beforeBack = beforeBack;
            this.afterBack = afterBack;
        }

        /// <summary>
        /// 切换前的背景
        /// </summary>
        public Image BeforeBack
        {
            get
            {
                return this.beforeBack;
            }
        }

        /// <summary>
        /// 切换后的背景
        /// </summary>
        public Image AfterBack
        {
            get
            {
                return this.afterBack;
            }
        }

        private Image beforeBack;

        private Image afterBack;
    }
}
