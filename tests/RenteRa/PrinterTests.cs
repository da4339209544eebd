/*
 * Exercises the printer helpers. It covers turning ticket text with escapes into bytes in a chosen
 * encoding, building QR and barcode commands, and sending text and raw bytes to network, serial
 * and LPT printers. Each result is checked against what a local listener, pty or device file
 * received, and against failure once the target is gone. Ticket is the shared input and
 * TicketBytes its expected GB2312 output.
 */
using System;
using System.IO;
using System.Linq;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CommonHelper;
using RenteRa;
using Xunit;

namespace Tests.RenteRa
{
    public class PrinterTests
    {
        static readonly Encoding Gbk = Encoding.GetEncoding("gb2312");
        // A ticket as the settings page writes it: ESC/POS commands as escapes, Chinese text.
        const string Ticket = @"\x1B\x40收款 12.50\n\x1D\x56\x00";
        /// <summary>
        /// The escapes become single bytes and each of the two Chinese characters becomes two
        /// bytes, 16 bytes in all.
        /// </summary>
        static readonly byte[] TicketBytes = { 0x1B, 0x40, 0xCA, 0xD5, 0xBF, 0xEE, 0x20, 0x31, 0x32, 0x2E, 0x35, 0x30, 0x0A, 0x1D, 0x56, 0x00 };

        /// <summary>
        /// The UTF-8 row differs only in the text: each Chinese character takes three bytes, giving
        /// 18 bytes.
        /// </summary>
        [Theory]
        [InlineData("gb2312", "1B-40-CA-D5-BF-EE-20-31-32-2E-35-30-0A-1D-56-00")]
        [InlineData("utf-8", "1B-40-E6-94-B6-E6-AC-BE-20-31-32-2E-35-30-0A-1D-56-00")]
        public void TicketTextBecomesPrinterBytesInTheGivenEncoding(string encoding, string bytes)
        {
            Assert.Equal(bytes, BitConverter.ToString(PrinterContent.GetByte(Ticket, Encoding.GetEncoding(encoding))));
        }

        [Fact]
        public void QrAndBarcodeBlocksBecomeRasterImageAndCode128Commands()
        {
            // "x": a version 1 code, 21 modules and a quiet zone of 4 on each side, 6 dots a module in 25 mm (200 dots).
            byte[] qr = BarCodes.GetQrCode("x", 25);
            // GS v 0 with mode 0, then little-endian width 0x16 = 22 bytes per row and height 0xAE
            // = 174 rows. That is 29 modules of 6 dots, with 174 dots of width rounded up to 22
            // bytes.
            Assert.Equal("1D-76-30-00-16-00-AE-00", BitConverter.ToString(qr, 0, 8));
            // The 8 header bytes are followed by 22 × 174 = 3828 raster bytes.
            Assert.Equal(8 + 22 * 174, qr.Length);
            // Reads dot (x, y) from row y at byte x/8, taking the most significant bit as the
            // leftmost dot.
            Func<int, int, bool> dark = (x, y) => (qr[8 + y * 22 + x / 8] & (0x80 >> (x % 8))) != 0;
            int top = 4 * 6; // the first row of the top left finder pattern: quiet zone, 7 dark modules, a light one
            // Samples modules 0 to 11 at their left dot on row 24. It expects light for the four
            // quiet-zone modules, dark for modules 4 to 10, and light for module 11.
            Assert.Equal(Enumerable.Range(0, 12).Select(m => m >= 4 && m < 11), Enumerable.Range(0, 12).Select(m => dark(m * 6, top)));
            // Sets height, module width and text position, then sends GS k 0x49 with length 7: the
            // code set selector {B followed by the five digits.
            Assert.Equal("1D-68-50-1D-77-03-1D-48-02-1D-6B-49-07-7B-42-31-32-33-34-35", BitConverter.ToString(BarCodes.GetBarCode("12345", 40, 10)));
        }

        [Fact]
        public void HexStringOfBytes()
        {
            // Each byte becomes a space and two upper-case hex digits, so three bytes give nine
            // characters.
            Assert.Equal(" 1B 40 0A", PublicPrinterHelper.GetHexString(new byte[] { 0x1B, 0x40, 0x0A }));
        }

        [Fact]
        public void NetworkPrinterGetsTextAndBytesAndPrintFailsWithoutPrinter()
        {
            // Port 0 lets the system choose a free port, read back so the printer can be pointed
            // at it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            IPrinterHelper printer = new NetPrinterHelper { Model = new M_NetPrinter { IP = "127.0.0.1", RemotePort = port } };
            Assert.True(printer.Open());
            using (TcpClient client = listener.AcceptTcpClient())
            {
                Assert.True(printer.Print(Ticket, Gbk));
                Assert.True(printer.Print(new byte[] { 0x1B, 0x69 }));
                // Closing the printer ends the connection, which lets ReadToEnd on the accepted
                // client return.
                Assert.True(printer.Close());
                Assert.Equal(BitConverter.ToString(TicketBytes) + "-1B-69", BitConverter.ToString(ReadToEnd(client.GetStream())));
            }
            listener.Stop();
            // With the printer closed and the listener stopped, Print of raw bytes returns false.
            Assert.False(printer.Print(TicketBytes));
        }

        [Fact]
        public void NetworkPrinterConnectsOnceReachableAndReportsDataThatItDrops()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopped at once, so the port number is known but refuses the first Print.
            listener.Stop();
            IPrinterHelper printer = new NetPrinterHelper { Model = new M_NetPrinter { IP = "127.0.0.1", RemotePort = port } };
            Assert.False(printer.Print(TicketBytes));
            // A new listener on the same port makes the printer reachable again.
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            // A printer that takes the two connections (Open's and the retry's) and closes them unread: both sends fail.
            new System.Threading.Thread(() => { for (int i = 0; i < 2; i++) listener.AcceptSocket().Close(); }) { IsBackground = true }.Start();
            Assert.True(printer.Open());
            // 16 << 20 is 16 MiB, large enough that writing into the closed connections errors
            // rather than fitting in socket buffers.
            Assert.False(printer.Print(new byte[16 << 20]));
            listener.Stop();
        }

        [Fact]
        public void SerialPrinterGetsTextAndBytesAndPrintFailsWithoutPort()
        {
            using (var pty = new Pty())
            {
                IPrinterHelper printer = new SerialPortPrinter { Model = new SerialPort(pty.Name, 9600) };
                Assert.True(printer.Open());
                Assert.True(printer.Print(Ticket, Gbk));
                Assert.True(printer.Print(new byte[] { 0x1B, 0x69 }));
                // Waits for exactly the 16 ticket bytes plus 2 on the pty's master side.
                Assert.Equal(BitConverter.ToString(TicketBytes) + "-1B-69", BitConverter.ToString(pty.Read(TicketBytes.Length + 2)));
                Assert.True(printer.Close());
            }
            // No such device exists, so opening the port fails and Print returns false.
            IPrinterHelper absent = new SerialPortPrinter { Model = new SerialPort("/dev/ttyNONE", 9600) };
            Assert.False(absent.Print(TicketBytes));
        }

        [Fact]
        public void LptPrinterGetsTextAndBytesAndPrintFailsWithoutPort()
        {
            string port = Devices.NewPort("LPT");
            IPrinterHelper printer = new LPTPrinterHelper { Model = port };
            Assert.True(printer.Print(Ticket, Gbk));
            Assert.True(printer.Print(new byte[] { 0x1B, 0x69 }));
            // A count of 0 makes Printed return at once, so the bytes must already be in the file
            // when Print returns.
            Assert.Equal(BitConverter.ToString(TicketBytes) + "-1B-69", BitConverter.ToString(Devices.Printed(port, 0)));
            // A port name with no file in the device folder makes Print fail.
            printer.Model = "LPT-NONE";
            Assert.False(printer.Print(TicketBytes));
        }

        [Fact]
        public void OlderLptWriterSendsCommandsAndReportsAnAbsentPort()
        {
            string port = Devices.NewPort("LPT");
            var printer = new LPTPrinter(port);
            Assert.True(printer.getStatus());
            Assert.True(printer.SendCommand(TicketBytes));
            // Again read at once: SendCommand must have written the file before returning.
            Assert.Equal(TicketBytes, Devices.Printed(port, 0));
            Assert.False(new LPTPrinter("LPT-NONE").getStatus());
        }

        static byte[] ReadToEnd(Stream stream)
        {
            var all = new MemoryStream();
            stream.CopyTo(all);
            return all.ToArray();
        }
    }
}
