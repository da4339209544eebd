/*
 * Holds one hotkey binding: a modifier kept both as a reduced enum and as the raw key value, a
 * main key, a tag string and the command to run. SetKeyModifier sorts an incoming key into either
 * the modifier fields or Key, and the CtrlKey and AltKey setters route through it. Parse builds an
 * instance from "command,key" integer text.
 */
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
		/// <summary>
		/// Holds the exact value given to SetKeyModifier, for example Keys.LControlKey, while
		/// KeyModifier holds only the reduced Control.
		/// </summary>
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
		/// <summary>
		/// Only true when KeyModifier is exactly Control; assigning false does nothing and does not
		/// clear the modifier.
		/// </summary>
		public bool CtrlKey
		{
			get { return this.KeyModifier == KeyModifiers.Control; }
			set { if (value) this.SetKeyModifier(System.Windows.Forms.Keys.Control); }
		}
		public bool AltKey
		{
			get { return this.KeyModifier == KeyModifiers.Alt; }
			set { if (value) this.SetKeyModifier(System.Windows.Forms.Keys.Alt); }
		}
		/// <summary>
		/// 修饰键记入 RealKeyModifier 和 KeyModifier，其他键记入 Key
		/// </summary>
		public void SetKeyModifier(System.Windows.Forms.Keys k)
		{
			// Masks off modifier flags, so Keys.Control | Keys.A gives code A. That is no
			// modifier, so the whole combined value lands in Key.
			System.Windows.Forms.Keys code = k & System.Windows.Forms.Keys.KeyCode;
			// Alt is matched only by exact Keys.Alt, so Menu key codes fall through to Key. For
			// example, Keys.RShiftKey has code RShiftKey and gives Shift.
			KeyModifiers modifier = k == System.Windows.Forms.Keys.Alt ? KeyModifiers.Alt
				: k == System.Windows.Forms.Keys.Control || code == System.Windows.Forms.Keys.ControlKey || code == System.Windows.Forms.Keys.LControlKey || code == System.Windows.Forms.Keys.RControlKey ? KeyModifiers.Control
				: k == System.Windows.Forms.Keys.Shift || code == System.Windows.Forms.Keys.ShiftKey || code == System.Windows.Forms.Keys.LShiftKey || code == System.Windows.Forms.Keys.RShiftKey ? KeyModifiers.Shift
				: KeyModifiers.None;
			// A second modifier overwrites the first rather than combining with it.
			if (modifier == KeyModifiers.None)
			{
				this.Key = k;
			}
			else
			{
				this.RealKeyModifier = k;
				this.KeyModifier = modifier;
			}
		}
		/// <summary>
		/// 读取 "命令,按键" 格式的文本(GlobalStatic.GetHotKeyCode 写入的格式)
		/// </summary>
		public static M_HotKey Parse(string text)
		{
			M_HotKey hotKey = new M_HotKey();
			// Null becomes empty, which splits into one part, so nothing is set.
			string[] values = (text ?? string.Empty).Split(',');
			int value;
			// Each part is parsed on its own, so "abc,65" gives Cmd None and Key 65; three parts
			// set nothing. The casts do not check that the value is defined.
			if (values.Length == 2 && int.TryParse(values[0], out value))
				hotKey.Cmd = (EnumCommand)value;
			if (values.Length == 2 && int.TryParse(values[1], out value))
				hotKey.Key = (System.Windows.Forms.Keys)value;
			return hotKey;
		}
	}
}
