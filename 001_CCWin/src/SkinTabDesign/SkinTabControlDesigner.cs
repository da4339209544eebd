/*
 * Provides design-time support for SkinTabControl: two designer verbs add or remove pages, and the
 * designer decides which clicks reach the control itself. The constructor builds the verbs, and
 * both verb handlers end with UpdateRemoveVerb so the second verb is enabled only while pages
 * exist. Each page change is wrapped in RaiseComponentChanging and RaiseComponentChanged calls
 * against a property looked up by localized name. The WndProc and GetHitTest overrides let clicks
 * on a tab header reach the control when the tab control is the primary selection.
 */
namespace SkinTabDesign
{
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.ComponentModel;
    using CCWin.SkinControl;
    using System.Runtime.InteropServices;
    using System;
    using System.Collections;
    using System.Drawing;
    using CCWin.Win32.Struct;
    internal class SkinTabControlDesigner : ParentControlDesigner
    {
        private readonly DesignerVerbCollection verbs = new DesignerVerbCollection();

        private IDesignerHost designerHost;

        private ISelectionService selectionService;

        /// <summary>
        /// 获取选择控件的规则
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                // A Fill-docked control takes its bounds from its parent, so only the Visible rule
                // is returned and no move or resize grips are offered.
                if (Control.Dock != DockStyle.Fill)
                {
                    return base.SelectionRules;
                }
                return SelectionRules.Visible;
            }
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                // The constructor always adds two verbs; the second, which removes a page, is
                // enabled only when the control has at least one tab.
                if (verbs.Count == 2)
                {
                    SkinTabControl control = (SkinTabControl)Control;
                    verbs[1].Enabled = control.TabCount != 0;
                }
                return verbs;
            }
        }
        /// <summary>
        /// 获取设计控件设计服务器接口
        /// </summary>
        public IDesignerHost GetDesignerHost()
        {
            // The host is fetched from the site once and then reused.
            if (designerHost == null)
            {
                designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
            }
            return designerHost;
        }

        public ISelectionService GetSelectionService()
        {
            if (selectionService == null)
            {
                selectionService = (ISelectionService)GetService(typeof(ISelectionService));
            }
            return selectionService;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SkinTabControlDesigner()
        {
            // The handlers are bound here, so verb order matters: index 1 must stay the verb bound
            // to OnRemoveTab, because Verbs and UpdateRemoveVerb toggle that index.
            DesignerVerb addVerb = new DesignerVerb(GetLocalizedText(14824), new EventHandler(OnAddTab));
            DesignerVerb removeVerb = new DesignerVerb(GetLocalizedText(14838), new EventHandler(OnRemoveTab));
            verbs.AddRange(new DesignerVerb[2]
            {
                addVerb,
                removeVerb
            }
            );
        }

        private static string GetLocalizedText(int id)
        {
            return (string)Localization.ResourceLookup.GetString(id);
        }

        /// <summary>
        /// 添加页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddTab(object sender, EventArgs e)
        {
            SkinTabControl control = (SkinTabControl)Control;
            Control.ControlCollection oldControls = control.Controls;
            PropertyDescriptor tabPagesProperty = TypeDescriptor.GetProperties(control)[GetLocalizedText(14852)];
            // Announcing the change before the page is created and added lets the designer record
            // it for undo and serialization.
            RaiseComponentChanging(tabPagesProperty);
            // CreateComponent returns a page sited in the host with a name it assigns, and that
            // name is reused as the caption.
            SkinTabPage page = (SkinTabPage)GetDesignerHost().CreateComponent(typeof(SkinTabPage));
            page.Text = page.Name;
            control.TabPages.Add(page);
            RaiseComponentChanged(tabPagesProperty, oldControls, control.TabPages);
            control.SelectedTab = page;
            UpdateRemoveVerb();
        }
        /// <summary>
        /// 删除页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRemoveTab(object sender, EventArgs e)
        {
            SkinTabControl control = (SkinTabControl)Control;
            Control.ControlCollection oldControls = control.Controls;
            // With no page selected, SelectedIndex is negative and there is nothing to remove.
            if (control.SelectedIndex < 0)
                return;

            RaiseComponentChanging(TypeDescriptor.GetProperties(control)[GetLocalizedText(14852)]);
            // DestroyComponent removes the selected page from the designer host, not just from the
            // collection.
            GetDesignerHost().DestroyComponent(control.TabPages[control.SelectedIndex]);
            RaiseComponentChanged(TypeDescriptor.GetProperties(control)[GetLocalizedText(14852)], oldControls, control.TabPages);
            // Selection moves back to the tab control, because the removed page may have been the
            // selected component.
            GetSelectionService().SetSelectedComponents(new IComponent[] { control }, SelectionTypes.Auto);
            UpdateRemoveVerb();
        }
        /// <summary>
        /// 根据页数启用或禁用删除页命令
        /// </summary>
        private void UpdateRemoveVerb()
        {
            SkinTabControl control = (SkinTabControl)Control;
            if (control.TabPages.Count != 0)
            {
                Verbs[1].Enabled = true;
            }
            else
            {
                Verbs[1].Enabled = false;
            }
        }
        /// <summary>
        /// 重载WndPrc，获取相应消息
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_NCHITTEST
            if (m.Msg != CCWin.Win32.WM.NCHITTEST)
                return;
            // HTTRANSPARENT -> HTCLIENT
            if (m.Result.ToInt32() != -1)
                return;
            // HTTRANSPARENT would pass the mouse to the window beneath; reporting HTCLIENT keeps
            // it on this control.
            m.Result = (IntPtr)1;
        }
        /// <summary>
        /// 重载SkinTabControl设计模式下HitTest触发及HitTest.Area判断，实现所见即所得效果
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        protected override bool GetHitTest(Point point)
        {
            // Clicks reach the control only when it is the primary selection; otherwise the
            // designer handles them, for example to select it.
            if (GetSelectionService().PrimarySelection != Control)
                return false;

            TCHITTESTINFO hitTestInfo = default(TCHITTESTINFO);
            hitTestInfo.Point = Control.PointToClient(point);
            hitTestInfo.Flags = 0;
            Message m = new Message();
            m.HWnd = Control.Handle;
            // TCM_HITTEST
            m.Msg = 0x130D;
            // The structure is copied to unmanaged memory because the message's LParam must point
            // to it; the buffer is freed right after the call.
            IntPtr hitTestBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(hitTestInfo));
            Marshal.StructureToPtr(hitTestInfo, hitTestBuffer, false);
            m.LParam = hitTestBuffer;
            base.WndProc(ref m);
            Marshal.FreeHGlobal(hitTestBuffer);
            // A result of -1 means no tab lies under the point, so the click stays with the
            // designer.
            if (m.Result.ToInt32() == -1)
                return false;
            return hitTestInfo.Flags != 1;
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            // One property, found by its localized name, is removed before the base designer
            // filters the rest.
            properties.Remove(GetLocalizedText(14872));
            base.PreFilterProperties(properties);
        }
    }
}
