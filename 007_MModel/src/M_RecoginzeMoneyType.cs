namespace M_Model
{
    /// <summary>
    /// 金额识别方式
    /// </summary>
    public enum M_RecoginzeMoneyType
    {
        None = 0,
        /// <summary>
        /// 读取窗口文字
        /// </summary>
        WindowText = 1,
        /// <summary>
        /// 串口监控
        /// </summary>
        SerialPortMonitor = 2,
        /// <summary>
        /// 虚拟串口
        /// </summary>
        VirtualSerialPort = 3,
        /// <summary>
        /// 外部 OCR 程序
        /// </summary>
        OCRNew = 4,
        /// <summary>
        /// 屏幕 OCR
        /// </summary>
        OCR = 5
    }
}
