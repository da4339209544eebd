/*
 * Drives the main window's recognise-announce-print flow. OnLoad starts the sound helper, an
 * optional pass-through printer chosen by TransPrinterEnable, and an amount recognizer chosen by
 * CurrentMoneyRec. The recognizer's events arrive off the UI thread and are posted to ShowMoney.
 * ShowMoney ignores negative and repeated amounts, displays the rest, and, for non-zero amounts,
 * announces them and prints receipts through a printer created on first use. OnFormClosed stops
 * the recognizer, the pass-through printer, the receipt printer and sound, in that order.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using GlobalParams;
using LogFileHelper;
using M_Model;
using RecognizeMoney;
using RenteRa;
using TeltaBex;

namespace Internal
{
    /// <summary>
    /// 主窗口：显示最后识别到的金额，启动金额识别、语音、小票打印和透传打印
    /// </summary>
    public class FrmMain : CCWin.TalteNiaMain
    {
        private readonly CCWin.SkinControl.SkinLabel lblMoney = new CCWin.SkinControl.SkinLabel();
        private IMoney money;
        private SoundHelper sound;
        /// <summary>
        /// The receipt printer is created lazily on the first print and reused until the form
        /// closes.
        /// </summary>
        private IPrinterHelper printer;
        private ITransDataPrinter transPrinter;
        /// <summary>
        /// This starts at 0, so an initial amount of 0 is treated as a repeat and ignored.
        /// </summary>
        private decimal lastMoney;

        public FrmMain()
        {
            ClientSize = new Size(320, 120);
            lblMoney.Dock = DockStyle.Fill;
            lblMoney.TextAlign = ContentAlignment.MiddleCenter;
            lblMoney.Font = new Font(Font.FontFamily, 28F, FontStyle.Bold);
            Controls.Add(lblMoney);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            sound = new SoundHelper();
            // Sound starts outside the try block, so a failure here escapes OnLoad and neither the
            // printer nor the recognizer is started.
            sound.StartPlay();
            try
            {
                // The stored integer is cast to a printer type; 0 (Normall) falls to the default
                // branch, and no pass-through printer is created.
                transPrinter = CreateTransPrinter((M_PrinterType)GlobalStatic.TransPrinterEnable);
                if (transPrinter != null)
                    transPrinter.Start();
                money = CreateMoney(GlobalStatic.CurrentMoneyRec);
                if (money != null)
                {
                    // The handler is attached before StartService, so amounts reported as soon as
                    // the service starts are not lost.
                    money.RecognizeEvent += Money_RecognizeEvent;
                    money.StartService();
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddError("启动服务失败", ex);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (money != null)
                money.StopService();
            if (transPrinter != null)
                transPrinter.Stop();
            if (printer != null)
                printer.Close();
            sound.StopPlay();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// 金额识别方式对应的识别器
        /// </summary>
        private static IMoney CreateMoney(M_RecoginzeMoneyType type)
        {
            // None and any unlisted value return null, and OnLoad then starts no recognition.
            switch (type)
            {
                case M_RecoginzeMoneyType.WindowText:
                    return new HelpFormTwo();
                case M_RecoginzeMoneyType.SerialPortMonitor:
                    return new HelperSerialPortAxCommMonitorX11();
                case M_RecoginzeMoneyType.VirtualSerialPort:
                    return new HelperVirtualSerialPort();
                case M_RecoginzeMoneyType.OCRNew:
                    return new HelperOCRNew3_4();
                case M_RecoginzeMoneyType.OCR:
                    return new HelperOCR();
                default:
                    return null;
            }
        }

        /// <summary>
        /// 小票打印机：驱动/LPT 用打印机名称，串口用端口名和波特率，网口用 IP 和端口
        /// </summary>
        private static IPrinterHelper CreatePrinter(M_PrinterType type)
        {
            switch (type)
            {
                case M_PrinterType.LPT:
                    // LPTNumber also serves as the serial port name and the driver printer name
                    // below, depending on the printer type.
                    return new LPTPrinterHelper { Model = GlobalStatic.LPTNumber };
                case M_PrinterType.SerialPort:
                    // PrinterPort is passed as the baud rate here, while the network branch uses
                    // it as the TCP port.
                    return new SerialPortPrinter { Model = new SerialPort(GlobalStatic.LPTNumber, GlobalStatic.PrinterPort) };
                case M_PrinterType.Net:
                    return new NetPrinterHelper { Model = new M_NetPrinter { IP = GlobalStatic.PrinterIP, RemotePort = GlobalStatic.PrinterPort } };
                default:
                    // This default covers Normall and any unlisted value.
                    return new DriverPrinterHelper { Model = GlobalStatic.LPTNumber };
            }
        }

        /// <summary>
        /// 透传打印机(0 不启用)
        /// </summary>
        private static ITransDataPrinter CreateTransPrinter(M_PrinterType type)
        {
            switch (type)
            {
                case M_PrinterType.LPT:
                    return new LPTPrinterTransferData();
                case M_PrinterType.SerialPort:
                    return new SerialPortTransferData();
                case M_PrinterType.Net:
                    return new SocketTransferData();
                default:
                    return null;
            }
        }

        private void Money_RecognizeEvent(decimal amount, object sender)
        {
            //识别线程上触发，转到界面线程
            if (IsHandleCreated)
                BeginInvoke(new Action<decimal>(ShowMoney), amount);
        }

        /// <summary>
        /// 金额变化时显示、播报并打印小票(0 表示多次读取失败)
        /// </summary>
        private void ShowMoney(decimal amount)
        {
            // For example, the sequence 12.5, 12.5, 0, 12.5 shows 12.50, skips the repeat, shows
            // 0.00 without sound or printing, then shows and prints 12.50 again.
            if (amount < 0 || amount == lastMoney)
                return;
            lastMoney = amount;
            lblMoney.Text = amount.ToString("0.00");
            if (amount == 0)
                return;
            if (GlobalStatic.IsStartVoliceService)
                sound.PlayReceiveMoney(amount);
            if (!GlobalStatic.PayPrintEnable)
                return;
            try
            {
                // If creation throws, printer stays null and creation is retried on the next
                // amount.
                if (printer == null)
                    printer = CreatePrinter(GlobalStatic.PrinterType);
                // PayPrinterTime is the number of copies; zero or less prints none.
                for (int i = 0; i < GlobalStatic.PayPrinterTime; i++)
                    printer.Print(GlobalStatic.PaySuccessTemplate, GlobalStatic.PrinterEncodeing);
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddError("打印小票失败", ex);
            }
        }
    }
}
