using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Tests.RenteRa
{
    // The stand-in devices: the folder that stubs/win32 takes LPT ports and printer queues from, and a pty pair as a serial port.
    static class Devices
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"));

        static Devices()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("WIN32_DEVICE_DIR", Dir);
        }

        // A new empty port or queue file; returns its name.
        public static string NewPort(string prefix)
        {
            string name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
            File.WriteAllBytes(Path.Combine(Dir, name), new byte[0]);
            return name;
        }

        // The bytes the port file holds once it has count of them (or the time is out).
        public static byte[] Printed(string name, int count, int timeoutMs = 5000)
        {
            string path = Path.Combine(Dir, name);
            for (int waited = 0; new FileInfo(path).Length < count && waited < timeoutMs; waited += 50)
                Thread.Sleep(50);
            return File.ReadAllBytes(path);
        }
    }

    // A pty pair: the program opens Name as its serial port; the test reads and writes the master side.
    sealed class Pty : IDisposable
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern int poll(int[] fds, int nfds, int timeout);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);

        readonly int master, slave;
        public readonly string Name;

        public Pty()
        {
            master = posix_openpt(2 | 0x100); // O_RDWR | O_NOCTTY
            grantpt(master);
            unlockpt(master);
            Name = Marshal.PtrToStringAnsi(ptsname(master));
            slave = open(Name, 2 | 0x100); // held open so that the master never reads EIO
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
        }

        public void Write(params byte[] data)
        {
            write(master, data, (IntPtr)data.Length);
        }

        // What the program wrote: read until count bytes came or the time is out.
        public byte[] Read(int count, int timeoutMs = 5000)
        {
            var got = new List<byte>();
            var deadline = DateTime.Now.AddMilliseconds(timeoutMs);
            byte[] buf = new byte[4096];
            while (got.Count < count && DateTime.Now < deadline)
            {
                int[] pollfd = { master, 1 }; // fd, events POLLIN (in the low half of the second int)
                if (poll(pollfd, 1, 50) > 0)
                {
                    int n = (int)read(master, buf, (IntPtr)buf.Length);
                    for (int i = 0; i < n; i++)
                        got.Add(buf[i]);
                }
            }
            return got.ToArray();
        }

        public void Dispose()
        {
            close(slave);
            close(master);
        }
    }
}
