// Stand-in for the ActiveX serial monitor CommMonitorX11.ocx and its wrapper AxCCommMonitorX (COM and a kernel sniffer driver, not on
// this machine): only the members RecognizeMoney calls. StartMonitor opens each port of its ';' list itself and raises OnMonitor, as a
// write packet (code 4, IRP_MJ_WRITE), for the bytes that pass through it (here a pty pair is the port and its writer).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace AxCommMonitorX11
{
    public delegate void ICommMonitorXEvents_OnMonitorEventHandler(object sender, ICommMonitorXEvents_OnMonitorEvent e);

    public class ICommMonitorXEvents_OnMonitorEvent
    {
        public string sPortName;
        public uint dwCtrlCode;
        public int dwSize;
        public object vtData;
    }

    public class AxCCommMonitorX : Control, ISupportInitialize
    {
        const uint IRP_MJ_WRITE = 4;
        const int ERROR_ALREADY_STARTED = -254, ERROR_OPEN_FAILED = -253;

        readonly List<SerialPort> ports = new List<SerialPort>();
        readonly List<Thread> readers = new List<Thread>();
        volatile bool monitoring;

        public event ICommMonitorXEvents_OnMonitorEventHandler OnMonitor;

        public int LastError { get; private set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public bool StartMonitor(string monitorName, string portList, bool option)
        {
            if (monitoring)
            {
                LastError = ERROR_ALREADY_STARTED;
                return false;
            }
            try
            {
                foreach (string name in portList.Split(';'))
                {
                    SerialPort port = new SerialPort(name) { ReadTimeout = 100 };
                    ports.Add(port);
                    port.Open();
                }
            }
            catch (Exception)
            {
                StopMonitor();
                LastError = ERROR_OPEN_FAILED;
                return false;
            }
            monitoring = true;
            foreach (SerialPort port in ports)
            {
                Thread reader = new Thread(Read) { IsBackground = true };
                readers.Add(reader);
                reader.Start(port);
            }
            LastError = 0;
            return true;
        }

        public void StopMonitor()
        {
            monitoring = false;
            foreach (Thread reader in readers)
                reader.Join();
            readers.Clear();
            foreach (SerialPort port in ports)
                port.Close();
            ports.Clear();
        }

        // One packet for the bytes that each read of the port gives.
        void Read(object state)
        {
            SerialPort port = (SerialPort)state;
            byte[] buffer = new byte[4096];
            while (monitoring)
            {
                int count;
                try
                {
                    count = port.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    return;
                }
                byte[] data = new byte[count];
                Array.Copy(buffer, data, count);
                ICommMonitorXEvents_OnMonitorEventHandler handler = OnMonitor;
                if (handler != null)
                    handler(this, new ICommMonitorXEvents_OnMonitorEvent { sPortName = port.PortName, dwCtrlCode = IRP_MJ_WRITE, dwSize = count, vtData = data });
            }
        }
    }
}
