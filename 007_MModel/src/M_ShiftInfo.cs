using System;

namespace M_Model
{
    [Serializable]
    public class M_ShiftInfo
    {
        public M_ShiftInfo()
        {
            Index = 0;
            StartTime = DateTime.Now;
        }
        /// <summary>
        /// 班次顺序号
        /// </summary>
        public Int32 Index { get; set; }
        /// <summary>
        /// 班次名称
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// 值班司机工号
        /// </summary>
        public String RealName { get; set; }
        /// <summary>
        /// 班次开始时间
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// 班次结束时间
        /// </summary>
        public DateTime? EndTime { get; set; }
    }
}
