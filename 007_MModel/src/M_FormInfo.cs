/*
 * Serializable record pairing a native handle with an integer index; holds data only.
 */
using System;

namespace M_Model
{
    [Serializable]
    public class M_FormInfo
    {
        public IntPtr FormHandle
        {
            get;
            set;
        }

        public int IndexZ
        {
            get;
            set;
        }

        public M_FormInfo()
        {
        }
    }
}
