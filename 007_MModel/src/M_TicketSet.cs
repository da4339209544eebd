/*
 * Serializable receipt print settings: shop name, closing text and a list of payment ticket items,
 * all made non-null here.
 */
using System;
using System.Collections.Generic;
namespace M_Model
{
	[Serializable]
	public class M_TicketSet
	{
		public string PrinterShopName { get; set; }

		public string OverContent { get; set; }

		public List<M_PayTicketSetItem> PayTicketSetArray { get; set; }

		public M_TicketSet()
		{
			this.PrinterShopName = "";
			this.OverContent = "";
			this.PayTicketSetArray = new List<M_PayTicketSetItem>();
		}

	}
}
