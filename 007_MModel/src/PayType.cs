namespace M_Model
{
    /// <summary>
    /// 支付渠道
    /// </summary>
    public enum PayType
    {
        Zhifubao,
        WeChat,
        Yunshanfu
    }
}
