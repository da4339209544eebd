namespace RenteRa
{
    using System.Runtime.CompilerServices;

    public class M_NetPrinter
    {
        private string _ip;
        private int _remotePort;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public M_NetPrinter()
        {
            this._ip = "";
            this._remotePort = 9000;
        }

        public int RemotePort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._remotePort;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._remotePort = value;
            }
        }

        public string IP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._ip;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ip = value;
            }
        }
    }
}
