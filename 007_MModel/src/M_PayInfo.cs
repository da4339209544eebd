/*
 * Serializable payment record with amount, method code and name, order and return numbers, goods
 * and amount strings. PayType is derived from PayName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace M_Model
{
	[Serializable]
	public class M_PayInfo
	{
		public decimal Money { get; set; }
		public string PayCode { get; set; }
		public string PayName { get; set; }
		public string FileName { get; set; }
		public string OrderNumber { get; set; }
		public string OperatorName { get; set; }
		public string ReturnNumber { get; set; }
		public PayType PayType
		{
			get

			{
				// Checks substrings in this order; a name matching none still gives Zhifubao.
				// PayName must not be null here, since Contains is called on it.
				if (this.PayName.Contains("支付宝"))
				{
					#region 支付宝
					return PayType.Zhifubao;
					#endregion

				}
				else if (this.PayName.Contains("微信"))
				{
					#region 微信
					return PayType.WeChat;
					#endregion
				}
				else if (this.PayName.Contains("银闪付"))
				{
					return PayType.Yunshanfu;
				}
				return PayType.Zhifubao;

			}
		}
		//详情
		public List<M_Goods> goodsDetail { get; set; }
		//优惠金额
		public string DiscountsAmount { get; set; }
		//实收金额
		public string MerchantPaidIn { get; set; }
		//支付金额
		public string PayAmount { get; set; }
		public M_PayInfo()
		{
			this.Money = 0.00M;
			this.PayCode = "";
			// So a new instance reports Yunshanfu. goodsDetail and the three amount strings are
			// not set and stay null.
			this.PayName = "银闪付";
			this.FileName = "";
			this.OrderNumber = "";
		}
	}
}
