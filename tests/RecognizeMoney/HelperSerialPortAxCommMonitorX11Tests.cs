using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using AxCommMonitorX11;
using RecognizeMoney;
using Tests.RenteRa;
using Xunit;

namespace Tests.RecognizeMoney
{
    public class HelperSerialPortAxCommMonitorX11Tests
    {
        static readonly Encoding Gbk = Encoding.GetEncoding("GB2312");

        // The cashier program writes to its customer display on one of the monitored ports ("a;b"); the amount after 'p' is reported.
        [Fact]
        public void ReportsTheAmountWrittenToAMonitoredPort()
        {
            using (var first = new Pty())
            using (var second = new Pty())
            {
                Recognisers.Set("_LedSerialPortMoney", first.Name + ";" + second.Name);
                var amounts = new BlockingCollection<decimal>();
                var monitor = new HelperSerialPortAxCommMonitorX11();
                monitor.RecognizeEvent += (amount, sender) => amounts.Add(amount);
                monitor.StartService();
                Assert.True(monitor.Active);
                decimal got;
                second.Write(Gbk.GetBytes("\x1bQAp58.30\r"));
                Assert.True(amounts.TryTake(out got, 5000));
                Assert.Equal(58.30m, got);
                first.Write(Gbk.GetBytes("p7.00"));
                Assert.True(amounts.TryTake(out got, 5000));
                Assert.Equal(7.00m, got);
                monitor.StopService();
            }
        }

        // While someone shows the sniffed text, it gets the GB2312 text with the port's name instead of an amount.
        [Fact]
        public void ShowsTheTextToItsSubscriberInstead()
        {
            using (var display = new Pty())
            {
                Recognisers.Set("_LedSerialPortMoney", display.Name);
                var texts = new BlockingCollection<string>();
                var amounts = new BlockingCollection<decimal>();
                var monitor = new HelperSerialPortAxCommMonitorX11();
                monitor.OnWriteSerialPortEvent += (port, text) => texts.Add(port + " " + text);
                monitor.RecognizeEvent += (amount, sender) => amounts.Add(amount);
                monitor.StartService();
                display.Write(Gbk.GetBytes("合计p36.80"));
                string got;
                Assert.True(texts.TryTake(out got, 5000));
                Assert.Equal(display.Name + " 合计p36.80", got);
                monitor.StopService();
                Assert.Empty(amounts);
            }
        }

        // One packet of the monitor: (control code, bytes) -> the text a subscriber is shown, or none.
        [Theory]
        [InlineData(4u, new byte[] { 0x0C, 0x00 }, null)]                 // display clear
        [InlineData(4u, new byte[] { 0x1B, 0x73, 0x32, 0x00 }, null)]     // ESC s 2: lamp select
        [InlineData(4u, new byte[] { 0x1B, 0x73, 0x31, 0x00 }, "\x1bs1\0")]
        [InlineData(3u, new byte[] { 0x70, 0x35 }, null)]                 // what the display sent back
        public void ShowsOnlyWritePacketsThatAreNotDisplayCommands(uint code, byte[] data, string shown)
        {
            var monitor = new HelperSerialPortAxCommMonitorX11();
            string got = null;
            monitor.OnWriteSerialPortEvent += (port, text) => got = text;
            Packet(monitor, code, data);
            Assert.Equal(shown, got);
        }

        // The amount is the last "p<1-3 digits>.<2 digits>" of a write packet; a packet without one reports nothing.
        [Theory]
        [InlineData("p1.00 p158.30\r", "158.30")]
        [InlineData("TOTAL 58.30", null)]
        public void TakesTheLastAmountOfAPacket(string text, string amount)
        {
            var monitor = new HelperSerialPortAxCommMonitorX11();
            decimal? got = null;
            monitor.RecognizeEvent += (money, sender) => got = money;
            Packet(monitor, 4, Gbk.GetBytes(text));
            Assert.Equal(amount == null ? (decimal?)null : decimal.Parse(amount), got);
        }

        static void Packet(HelperSerialPortAxCommMonitorX11 monitor, uint code, byte[] data)
        {
            typeof(HelperSerialPortAxCommMonitorX11).GetMethod("MonitorX_OnMonitor", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(monitor,
                new object[] { null, new ICommMonitorXEvents_OnMonitorEvent { sPortName = "COM3", dwCtrlCode = code, dwSize = data.Length, vtData = data } });
        }
    }
}
