/*
 * Adds a demo button that builds a standard Form hosting a docked SkinTabControl with three
 * generated pages and a checkbox at the bottom. The form is shown modelessly, owned by the main
 * form.
 */
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;

namespace CCWinExample
{
    public partial class MainForm
    {
        // 选项卡:图标、关闭按钮、页菜单(图片模式下选中页的箭头)、滑动切换;第三页不能选中;勾选框切换两种绘画模式
        private void AddTabs()
        {
            AddButton("SkinTabControl", "皮肤选项卡", delegate
            {
                Form form = new Form();
                form.Text = "SkinTabControl";
                form.ClientSize = new Size(420, 260);
                form.StartPosition = FormStartPosition.CenterScreen;
                SkinTabControl tabs = new SkinTabControl();
                tabs.Dock = DockStyle.Fill;
                tabs.DrawType = DrawStyle.Draw;
                tabs.ItemStretch = true;
                tabs.PageCloseVisble = true;
                tabs.AnimationStart = true;
                // When a page is closed through its close button, the form title shows that page's
                // text.
                tabs.TabePageClosed += delegate(object s, TabPageEventArgs e) { form.Text = "已关闭 " + e.ColseTabPage.Text; };
                string[] names = { "收银", "打印", "不能选中" };
                for (int i = 0; i < names.Length; i++)
                {
                    SkinTabPage page = new SkinTabPage();
                    page.Text = names[i];
                    page.TabItemImage = SystemIcons.Information.ToBitmap();
                    page.BorderColor = Color.SteelBlue;
                    // Only the page at index 2 has IsSelectTab set to false.
                    page.IsSelectTab = i != 2;
                    page.ContextMenuStrip = new ContextMenuStrip();
                    page.ContextMenuStrip.Items.Add(names[i] + " 菜单");
                    page.Controls.Add(new Label { Text = "第 " + (i + 1) + " 页", Location = new Point(20, 20), AutoSize = true });
                    tabs.TabPages.Add(page);
                }
                CheckBox imageMode = new CheckBox { Text = "图片模式", Dock = DockStyle.Bottom };
                // Each toggle of the checkbox switches DrawType between Img and Draw.
                imageMode.CheckedChanged += delegate { tabs.DrawType = imageMode.Checked ? DrawStyle.Img : DrawStyle.Draw; };
                form.Controls.Add(tabs);
                form.Controls.Add(imageMode);
                // Passing this makes the main form the owner, so the demo window stays above it
                // without blocking it.
                form.Show(this);
            });
        }
    }
}
