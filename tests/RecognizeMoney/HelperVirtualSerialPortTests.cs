using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using RecognizeMoney;
using Tests.RenteRa;
using Xunit;

namespace Tests.RecognizeMoney
{
    public class HelperVirtualSerialPortTests
    {
        [DllImport("libc")] static extern int readlink(string path, byte[] buf, IntPtr size);

        // How many descriptors of this process have the port open (the Pty holds one itself).
        static int Opened(string port)
        {
            byte[] buf = new byte[256];
            return Directory.GetFiles("/proc/self/fd").Count(fd =>
            {
                int n = readlink(fd, buf, (IntPtr)buf.Length);
                return n > 0 && Encoding.ASCII.GetString(buf, 0, n) == port;
            });
        }

        // The cashier program writes into the In port of the pair; the bytes go on to the Out port (the real device) unchanged,
        // and the last match of the settings' regex gives the amount through its group "Money". Without an Out port it still recognises.
        [Theory]
        [InlineData("device")]
        [InlineData("")]
        [InlineData("无")]
        public void ReportsTheLastAmountAndForwardsTheBytes(string output)
        {
            bool forward = output == "device";
            using (var cashier = new Pty())
            using (var device = new Pty())
            {
                byte[] line = Encoding.ASCII.GetBytes("TOTAL 1.00\r\nTOTAL 58.30\r\n");
                Recognisers.Set("_SerailMoitorSRegex", @"TOTAL (?<Money>\d+\.\d{2})");
                Recognisers.Set("_VirtualPortNameIn", cashier.Name);
                Recognisers.Set("_VirtualPortBaurateIn", 9600);
                Recognisers.Set("_VirtualPortNameOut", forward ? device.Name : output);
                var amounts = new BlockingCollection<decimal>();
                IMoney money = new HelperVirtualSerialPort();
                money.RecognizeEvent += (amount, sender) => amounts.Add(amount);
                money.StartService();
                cashier.Write(line);
                decimal got;
                Assert.True(amounts.TryTake(out got, 5000));
                Assert.Equal(58.30m, got);
                Assert.Equal(forward ? line : new byte[0], device.Read(line.Length, forward ? 5000 : 300));
                money.StopService();
                // a timer tick that was reading when the port closed ends at its read timeout (100 ms); until then the pty
                // stays open, else Mono's read could go on with a descriptor number that the next test opens
                Thread.Sleep(150);
                Assert.Equal(1, Opened(cashier.Name));
                Assert.Equal(1, Opened(device.Name));
            }
        }

        [Fact]
        public void FindTextListsThePorts()
        {
            List<object> list;
            Assert.True(new HelperVirtualSerialPort().FindText(null, out list));
            Assert.Equal(SerialPort.GetPortNames(), list.Cast<string>());
        }
    }
}
