/*
 * Pairs a source hotkey with two targets; the constructor creates only yuan, so to1 and to2 start
 * null.
 */
using System;
namespace M_Model
{
	[Serializable]
	public class M_HotKey_Map
	{
		public M_HotKey yuan
		{
			get;
			set;
		}
		public M_HotKey to1
		{
			get;
			set;
		}
		public M_HotKey to2
		{
			get;
			set;
		}
		public M_HotKey_Map()
		{
			this.yuan = new M_HotKey();
		}
	}
}
