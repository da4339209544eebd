/*
 * Holds the network address and TCP port that NetPrinterHelper connects to; the port starts at
 * 9000, and the address must be set before any connection is made.
 */
namespace RenteRa
{

    public class M_NetPrinter
    {
        private string _ip;
        private int _remotePort;

        public M_NetPrinter()
        {
            this._ip = "";
            this._remotePort = 9000;
        }

        public int RemotePort
        {
            get
            {
                return this._remotePort;
            }
            set
            {
                this._remotePort = value;
            }
        }

        public string IP
        {
            get
            {
                return this._ip;
            }
            set
            {
                this._ip = value;
            }
        }
    }
}
