/*
 * Tests the pass-through printers between a cashier host and a printer: a TCP proxy, a serial
 * relay and a serial-to-LPT relay. Each test writes the ports into GlobalStatic through the
 * Settings subclass, starts the transfer and feeds bytes from the host side. It then checks what
 * reached the printer side and which chunks ReceiveByteEvent saw, with their port type. It also
 * checks that WriteByte sends extra encoded text and that Stop followed by Start works.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GlobalParams;
using RenteRa;
using Xunit;

namespace Tests.RenteRa
{
    // The pass-through printers read their ports from GlobalStatic, so these run one after another.
    public class TransferTests
    {
        static readonly Encoding Gbk = Encoding.GetEncoding("gb2312");

        // A network printer on 127.0.0.1: keeps what each connection sends and answers 0x12 to each chunk.
        sealed class FakePrinter
        {
            /// <summary>
            /// Port 0 asks the system for a free port; Port reads back the one bound.
            /// </summary>
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Written by every connection thread and copied by Received, so both happen under the
            /// lock.
            /// </summary>
            readonly MemoryStream received = new MemoryStream();
            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public FakePrinter()
            {
                listener.Start();
                // Accepts forever on a background thread, with one background reader per client,
                // so neither keeps the test process alive.
                new Thread(() =>
                {
                    while (true)
                    {
                        Socket client = listener.AcceptSocket();
                        new Thread(() =>
                        {
                            byte[] buf = new byte[1024];
                            int n;
                            // Receive returns 0 once the client closes, which ends that reader.
                            while ((n = client.Receive(buf)) > 0)
                            {
                                lock (received)
                                    received.Write(buf, 0, n);
                                // One 0x12 per chunk received; the test reads this back as the
                                // printer's reply through the proxy.
                                client.Send(new byte[] { 0x12 });
                            }
                        }) { IsBackground = true }.Start();
                    }
                }) { IsBackground = true }.Start();
            }

            public string Received(int count)
            {
                // Polls every 20 ms for up to 5 s. If count is not reached, it returns what
                // arrived, so the assertion shows the partial bytes.
                for (int waited = 0; received.Length < count && waited < 5000; waited += 20)
                    Thread.Sleep(20);
                lock (received)
                    return BitConverter.ToString(received.ToArray());
            }
        }

        // The settings as ConfigInfo loads them into GlobalStatic (its setters also save them, into a file whose name is hidden).
        sealed class Settings : GlobalStatic
        {
            /// <summary>
            /// Assigns the settings fields directly from a subclass of GlobalStatic, so each test
            /// can point the transfers at its own ports.
            /// </summary>
            public static void Set(string printerIP, int printerPort, string lptNumber, string transIPOrCom, int transBaurateOrPort)
            {
                _PrinterIP = printerIP;
                _PrinterPort = printerPort;
                _LPTNumber = lptNumber;
                _TransPrinterIPOrCom = transIPOrCom;
                _TransBaurateOrPort = transBaurateOrPort;
            }
        }

        // Notes each chunk that the pass-through hands its event, with the port's type; refuses those that start with 0x10.
        static List<string> Watch(ITransDataPrinter transfer, SemaphoreSlim handled)
        {
            var seen = new List<string>();
            // Setting isSend to false for a chunk starting with 0x10 tells the transfer to drop
            // it. Release lets the test wait until each chunk was handled.
            transfer.ReceiveByteEvent += (IList<byte> data, object port, out bool isSend) =>
            {
                seen.Add(BitConverter.ToString(data.ToArray()) + " " + port.GetType().Name);
                isSend = data[0] != 0x10;
                handled.Release();
            };
            return seen;
        }

        /// <summary>
        /// Binds port 0 to learn a free port and frees it at once, so the proxy can listen there.
        /// </summary>
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void TcpProxyForwardsClientBytesReturnsRepliesDropsRefusedChunksAndStops()
        {
            var printer = new FakePrinter();
            // The proxy forwards to the fake printer and listens for the host on the last
            // argument.
            Settings.Set("127.0.0.1", printer.Port, "", "", FreePort());
            var handled = new SemaphoreSlim(0);
            ITransDataPrinter proxy = new SocketTransferData();
            List<string> seen = Watch(proxy, handled);
            Assert.True(proxy.Start());
            bool stopped;
            try
            {
                // The host connects to the proxy's listening port, read back from GlobalStatic.
                using (var pos = new TcpClient("127.0.0.1", GlobalStatic.TransBaurateOrPort))
                {
                    NetworkStream stream = pos.GetStream();
                    stream.ReadTimeout = 5000;
                    stream.Write(new byte[] { 0x1B, 0x40, 0x41 }, 0, 3);
                    // This 0x12 comes from FakePrinter, showing the proxy returns the printer's
                    // reply to the host.
                    Assert.Equal(0x12, stream.ReadByte());
                    stream.Write(new byte[] { 0x10, 0x04 }, 0, 2);
                    // A refused chunk gets no reply, so the test waits on the semaphore twice
                    // (first chunk, then 0x10 chunk) before sending 0x42.
                    Assert.True(handled.Wait(5000) && handled.Wait(5000));
                    stream.Write(new byte[] { 0x42 }, 0, 1);
                    Assert.Equal(0x12, stream.ReadByte());
                }
                // The refused 10-04 chunk is missing from what the printer got, yet it appears in
                // seen.
                Assert.Equal("1B-40-41-42", printer.Received(4));
                Assert.Equal(new[] { "1B-40-41 Socket", "10-04 Socket", "42 Socket" }, seen);
                // WriteByte encodes the text in GB2312 and sends it to the printer without going
                // through the event, adding C6-B1-0A.
                Assert.True(proxy.WriteByte("票\n", Gbk));
                Assert.Equal("1B-40-41-42-C6-B1-0A", printer.Received(7));
            }
            finally
            {
                // Stop runs in finally so a failed assertion does not leave the listening port
                // bound.
                stopped = proxy.Stop();
            }
            Assert.True(stopped);
            // After Stop nothing listens on the port, so connecting throws.
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", GlobalStatic.TransBaurateOrPort));
            // Started again, it forwards as before.
            Assert.True(proxy.Start());
            using (var pos = new TcpClient("127.0.0.1", GlobalStatic.TransBaurateOrPort))
            {
                pos.GetStream().ReadTimeout = 5000;
                pos.GetStream().Write(new byte[] { 0x43 }, 0, 1);
                Assert.Equal(0x12, pos.GetStream().ReadByte());
            }
            proxy.Stop();
        }

        [Fact]
        public void SerialPassThroughForwardsHostBytesToThePrinterPort()
        {
            using (var host = new Pty())
            using (var printer = new Pty())
            {
                // The printer pty goes into the LPT number setting and the host pty into the
                // transfer port, both at 9600 baud.
                Settings.Set("", 9600, printer.Name, host.Name, 9600);
                ITransDataPrinter transfer = new SerialPortTransferData();
                List<string> seen = Watch(transfer, new SemaphoreSlim(0));
                Assert.True(transfer.Start());
                host.Write(0x1B, 0x40, 0x41);
                Assert.Equal("1B-40-41", BitConverter.ToString(printer.Read(3)));
                // The port object passed to the event is a SerialPort here.
                Assert.Equal(new[] { "1B-40-41 SerialPort" }, seen);
                Assert.True(transfer.WriteByte("票\n", Gbk));
                Assert.Equal("C6-B1-0A", BitConverter.ToString(printer.Read(3)));
                // Stop then Start reopens the ports; 0x42 reaching the printer shows the restart
                // works.
                transfer.Stop();
                Assert.True(transfer.Start());
                host.Write(0x42);
                Assert.Equal("42", BitConverter.ToString(printer.Read(1)));
                transfer.Stop();
            }
        }

        [Fact]
        public void ComToLptPassThroughPrintsHostBytesOnTheLptPort()
        {
            using (var host = new Pty())
            {
                string lpt = Devices.NewPort("LPT");
                Settings.Set("", 9100, lpt, host.Name, 9600);
                ITransDataPrinter transfer = new LPTPrinterTransferData();
                List<string> seen = Watch(transfer, new SemaphoreSlim(0));
                Assert.True(transfer.Start());
                host.Write(0x1B, 0x40, 0x41);
                // Printed waits until the LPT file holds 3 bytes.
                Assert.Equal("1B-40-41", BitConverter.ToString(Devices.Printed(lpt, 3)));
                Assert.Equal(new[] { "1B-40-41 SerialPort" }, seen);
                Assert.True(transfer.WriteByte("票\n", Gbk));
                // The file accumulates, so after WriteByte it holds the earlier 3 bytes plus the 3
                // encoded ones.
                Assert.Equal("1B-40-41-C6-B1-0A", BitConverter.ToString(Devices.Printed(lpt, 6)));
                transfer.Stop();
            }
        }
    }
}
