using System;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// SkinDateTimePicker 的下拉层关闭时发生,value 为文本框的文本
    /// </summary>
    public delegate void SelectedValueChangeEventHandler(object sender, string value);

    /// <summary>
    /// 日期选择控件的下拉日历:选中的日期写回所属的 SkinDateTimePicker 并关闭下拉层
    /// </summary>
    public class SkinMonthCalendar : MonthCalendar
    {
        private SkinDateTimePicker owner;

        public SkinMonthCalendar(SkinDateTimePicker owner)
        {
            this.owner = owner;
            MaxSelectionCount = 1;
            DateTime date;
            if (DateTime.TryParse(owner.text, out date))
                SetDate(date);
        }

        protected override void OnDateSelected(DateRangeEventArgs drevent)
        {
            base.OnDateSelected(drevent);
            owner.text = drevent.Start.ToString("yyyy-MM-dd");
            owner.SkinDropDownClose();
        }
    }
}
