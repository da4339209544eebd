/*
 * Builds the example's main skinned window: a flow panel of buttons, each of which opens a theme
 * window, dialog or control from the library. Every button is made by AddButton with a tooltip,
 * and controls appear in the panel in the order they are added. The constructor therefore has to
 * create resultLabel before AddTabs, AddChat and AddTools run, because their handlers write to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinControl;

namespace CCWinExample
{
    /// <summary>
    /// CCWin 示例:一个窗体,用按钮打开库里的每个窗体、对话框与控件。
    /// </summary>
    public partial class MainForm : Skin_Metro
    {
        /// <summary>
        /// Holds every demo button, the combo box and the result label, which flow in the order
        /// they are added.
        /// </summary>
        private FlowLayoutPanel panel;
        private SkinToolTip toolTip;
        private ComboBox buttonsBox;
        private Label resultLabel;

        public MainForm()
        {
            Text = "CCWin 示例";
            ClientSize = new Size(460, 300);
            panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.BackColor = Color.Transparent;
            Controls.Add(panel);
            toolTip = new SkinToolTip();
            toolTip.ToolTipTitle = "CCWin";
            toolTip.ShowAlways = true;

            // 皮肤窗体与各个主题
            AddButton("TalteNiaMain", "无主题的皮肤窗体", delegate { Open(new TalteNiaMain()); });
            AddButton("Skin_DevExpress", "DevExpress 主题", delegate { Open(new Skin_DevExpress()); });
            AddButton("Skin_Mac", "Mac 主题", delegate { Open(new Skin_Mac()); });
            AddButton("Skin_Metro", "Metro 主题", delegate { Open(new Skin_Metro()); });
            AddButton("Skin_VS", "VS 主题", delegate { Open(new Skin_VS()); });
            AddBasic();

            // 消息框:选按钮组合,显示点中的结果
            buttonsBox = new ComboBox();
            buttonsBox.DropDownStyle = ComboBoxStyle.DropDownList;
            buttonsBox.Width = 140;
            foreach (MessageBoxButtons buttons in Enum.GetValues(typeof(MessageBoxButtons)))
                buttonsBox.Items.Add(buttons);
            buttonsBox.SelectedIndex = 0;
            panel.Controls.Add(buttonsBox);
            AddButton("MessageBoxForm", "显示皮肤消息框(Ctrl+C 复制标题与正文)", delegate
            {
                // The combo box is filled from Enum.GetValues and starts at index 0, so
                // SelectedItem is never null and always casts to MessageBoxButtons.
                MessageBoxArgs args = new MessageBoxArgs(this, "这是一条消息。", "消息", (MessageBoxButtons)buttonsBox.SelectedItem, SystemIcons.Information, MessageBoxDefaultButton.Button1);
                // The handler looks up resultLabel only when it is clicked, which happens after
                // the label below exists.
                resultLabel.Text = new MessageBoxForm().ShowMessageBoxDialog(args).ToString();
            });
            resultLabel = new Label();
            resultLabel.AutoSize = true;
            resultLabel.BackColor = Color.Transparent;
            panel.Controls.Add(resultLabel);
            AddTabs();
            AddChat();
            AddTools();
        }

        /// <summary>
        /// Every demo button is 140 x 30 and is added to the end of the flow panel; the tip shows
        /// when the mouse rests on the button.
        /// </summary>
        private void AddButton(string text, string tip, EventHandler click)
        {
            SkinButton button = new SkinButton();
            button.Text = text;
            button.Size = new Size(140, 30);
            button.Click += click;
            toolTip.SetToolTip(button, tip);
            panel.Controls.Add(button);
        }

        /// <summary>
        /// Each theme window is titled with its runtime type name (for example "Skin_Mac"),
        /// centred, and shown non-modally with the main form as owner.
        /// </summary>
        private void Open(TalteNiaMain form)
        {
            form.Text = form.GetType().Name;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Show(this);
        }
    }
}
