using System;
using System.ComponentModel;
namespace M_Model
{
	[Serializable]
	public class M_HotKey
	{
		[Category("Skin"), Description("辅助按键，多辅助键写法  Alt, Ctrl")]
		public KeyModifiers KeyModifier
		{
			get;
			set;
		}
		public System.Windows.Forms.Keys RealKeyModifier
		{
			get;
			set;
		}
		[Category("Skin"), Description("按键，必须填写按键，请勿添加修饰键，修饰键在辅助键 KeyModifier 属性那边设置")]
		public System.Windows.Forms.Keys Key
		{
			get;
			set;
		}
		public string Tag
		{
			get;
			set;
		}
		[Description("按钮菜单应执行的命令枚举")]
		[DefaultValue(EnumCommand.None), Category("cxw")]
		public EnumCommand Cmd
		{
			get;
			set;
		}
		public M_HotKey()
		{
			this.KeyModifier = KeyModifiers.None;
			this.RealKeyModifier = System.Windows.Forms.Keys.None;
			this.Cmd = EnumCommand.None;
			this.Key = System.Windows.Forms.Keys.None;
			this.Tag = string.Empty;
		}
	}
}
