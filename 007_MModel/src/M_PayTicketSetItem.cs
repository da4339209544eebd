/*
 * Serializable model of one payment item, holding its name and whether it is checked.
 */
using System;
namespace M_Model
{
    [Serializable]
    public class M_PayTicketSetItem
    {
        public M_PayTicketSetItem()
        {
            Name = "";
            // New items start selected.
            Checked = true;
        }
        /// <summary>
        /// 付款项目名称
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public Boolean Checked { get; set; }
    }
}
