using System;
using System.Xml.Serialization;

namespace M_Model
{
    /// <summary>
    /// 版本信息对象
    /// </summary>
    public class M_Version
    {
        /// <summary>
        /// ID
        /// </summary>
        public String ID { get; set; }
        /// <summary>
        /// 客户端平台
        /// </summary>
        public String PLAT { get; set; }

        /// <summary>
        /// 兼容旧版本
        /// </summary>
        public String Compatibility_Version { get; set; }

        /// <summary>
        /// 版本号标志
        /// </summary>
        public String TAG { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public String CREATE_TIME { get; set; }


        /// <summary>
        /// 修改日期
        /// </summary>
        public String UPDATE_TIME { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public String DESCRIPTION { get; set; }

        /// <summary>
        /// URL
        /// </summary>
        public String URL { get; set; }

        /// <summary>
        /// 更新脚本
        /// </summary>
        public String CODE { get; set; }

        /// <summary>
        /// 保留1
        /// </summary>
        public String RESERVE1 { get; set; }

        /// <summary>
        /// 保留2
        /// </summary>
        public String RESERVE2 { get; set; }
        /// <summary>
        /// 保留3
        /// </summary>
        public String RESERVE3 { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public String STATUS { get; set; }

    }
}
