using System;
namespace M_Model
{
    [Serializable]
    public class M_People
    {
        public M_People()
        {
            UserName = "";
            RollName = "";
            Pwd = "";
            RealName = "";
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public String UserName { get; set; }
        /// <summary>
        /// 角色名
        /// </summary>
        public String RollName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public String Pwd { get; set; }
        /// <summary>
        /// 真实姓名
        /// </summary>
        public String RealName { get; set; }
    }
}
