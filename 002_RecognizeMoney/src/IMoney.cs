using System;
using System.Collections.Generic;

namespace RecognizeMoney
{
    /// <summary>
    /// 识别到金额时触发
    /// </summary>
    /// <param name="money">金额，0 表示多次读取失败</param>
    /// <param name="sender">识别器</param>
    public delegate void RecognizeHandle(decimal money, object sender);

    /// <summary>
    /// 串口监控收到写入数据时显示收到的内容
    /// </summary>
    public delegate void OnWriteSerialPortHandleOCX(string portName, string text);

    /// <summary>
    /// 金额识别器
    /// </summary>
    public interface IMoney
    {
        /// <summary>
        /// 开始服务
        /// </summary>
        void StartService();

        /// <summary>
        /// 停止服务
        /// </summary>
        void StopService();

        /// <summary>
        /// 保存配置
        /// </summary>
        bool SaveConfig(object _selected);

        /// <summary>
        /// 查找配置信息，结果放在 list 里
        /// </summary>
        bool FindText(object _obj, out List<object> list);

        /// <summary>
        /// 识别到金额时触发
        /// </summary>
        event RecognizeHandle RecognizeEvent;
    }
}
