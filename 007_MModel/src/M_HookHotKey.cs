/*
 * Pairs a single byte with an M_HotKey; both are set at construction and, having private setters,
 * cannot be reassigned from outside.
 */
using System.Windows.Forms;

namespace M_Model
{
    public class M_HookHotKey
    {
        public byte KeyByte
        {
            get;
            private set;
        }

        public M_HotKey HotKey
        {
            get;
            private set;
        }

        public M_HookHotKey(byte keyByte, M_HotKey hotKey)
        {
            this.KeyByte = keyByte;
            this.HotKey = hotKey;
        }
    }
}
