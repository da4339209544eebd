/*
 * Enumerates the command identifiers, from None at zero through 客户端详情 at nine.
 */
namespace M_Model
{
    /// <summary>
    /// 按钮菜单、热键应执行的命令
    /// </summary>
    public enum EnumCommand
    {
        None = 0,
        收银台,
        订单详情,
        锁定屏幕,
        工具,
        退款,
        营业统计,
        关闭收银台,
        设置,
        客户端详情
    }
}
