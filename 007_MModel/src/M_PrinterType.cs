namespace M_Model
{
    /// <summary>
    /// 小票打印机类型
    /// </summary>
    public enum M_PrinterType
    {
        /// <summary>
        /// 驱动打印机
        /// </summary>
        Normall = 0,
        LPT = 1,
        SerialPort = 2,
        Net = 3
    }
}
