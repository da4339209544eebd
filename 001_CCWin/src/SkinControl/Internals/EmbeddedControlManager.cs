using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CCWin.SkinControl.Internals
{
    /// <summary>
    /// RichEdit 的嵌入对象(REOBJECT):posistion 为字符位置,poleobj 为嵌入控件的 IOleObject,dwUser 为插入时的标记。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct REOBJECT
    {
        public int cbStruct;
        public int posistion;
        public Guid clsid;
        public IntPtr poleobj;
        public IntPtr pstg;
        public IntPtr polesite;
        public Size sizel;
        public uint dvaspect;
        public uint dwFlags;
        public uint dwUser;
    }

    [ComImport, Guid("00020D00-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IRichEditOle
    {
        [PreserveSig]
        int GetClientSite(out IntPtr site);
        [PreserveSig]
        int GetObjectCount();
        [PreserveSig]
        int GetLinkCount();
        [PreserveSig]
        int GetObject(int iob, ref REOBJECT reobject, int dwFlags);
        [PreserveSig]
        int InsertObject(ref REOBJECT reobject);
    }

    /// <summary>
    /// 通过 RichEdit 的 OLE 接口(IRichEditOle)把控件作为对象插入文本,并列出已插入的对象。
    /// </summary>
    internal class EmbeddedControlManager
    {
        private const int EM_GETOLEINTERFACE = 0x0400 + 60;
        private const int REO_CP_SELECTION = -1;
        private const int REO_GETOBJ_POLEOBJ = 0x0001;
        private const uint REO_BELOWBASELINE = 0x0002;
        private const uint DVASPECT_CONTENT = 1;
        private const int STGM_CREATE_READWRITE_EXCLUSIVE = 0x1000 | 0x0010 | 0x0002;
        private static Guid IID_IOleObject = new Guid("00000112-0000-0000-C000-000000000046");

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SetClientSiteProc(IntPtr oleObject, IntPtr site);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, out IntPtr lParam);
        [DllImport("ole32.dll")]
        private static extern int CreateILockBytesOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease, out IntPtr lockBytes);
        [DllImport("ole32.dll")]
        private static extern int StgCreateDocfileOnILockBytes(IntPtr lockBytes, int grfMode, int reserved, out IntPtr storage);
        [DllImport("ole32.dll")]
        private static extern int OleSetContainedObject([MarshalAs(UnmanagedType.IUnknown)] object unknown, bool contained);

        private IRichEditOle richEditOle;

        public EmbeddedControlManager(RichTextBox owner)
        {
            IntPtr unknown;
            SendMessage(owner.Handle, EM_GETOLEINTERFACE, IntPtr.Zero, out unknown);
            if (unknown != IntPtr.Zero)
            {
                richEditOle = (IRichEditOle)Marshal.GetTypedObjectForIUnknown(unknown, typeof(IRichEditOle));
                Marshal.Release(unknown);
            }
        }

        /// <summary>
        /// 在光标处插入控件
        /// </summary>
        public void InsertControl(Control control)
        {
            InsertControl(control, REO_CP_SELECTION, 0);
        }

        /// <summary>
        /// 在指定位置插入控件,dwUser 随对象保存
        /// </summary>
        public void InsertControl(Control control, int position, uint dwUser)
        {
            if (richEditOle == null)
                return;
            IntPtr lockBytes, storage, site, oleObject;
            CreateILockBytesOnHGlobal(IntPtr.Zero, true, out lockBytes);
            StgCreateDocfileOnILockBytes(lockBytes, STGM_CREATE_READWRITE_EXCLUSIVE, 0, out storage);
            richEditOle.GetClientSite(out site);
            IntPtr unknown = Marshal.GetIUnknownForObject(control);
            Marshal.QueryInterface(unknown, ref IID_IOleObject, out oleObject);
            //IOleObject::SetClientSite 是接口表的第 4 项
            SetClientSiteProc setClientSite = (SetClientSiteProc)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(Marshal.ReadIntPtr(oleObject), 3 * IntPtr.Size), typeof(SetClientSiteProc));
            setClientSite(oleObject, site);
            OleSetContainedObject(control, true);

            REOBJECT reobject = new REOBJECT();
            reobject.cbStruct = Marshal.SizeOf(typeof(REOBJECT));
            reobject.posistion = position;
            reobject.clsid = control.GetType().GUID;
            reobject.poleobj = oleObject;
            reobject.pstg = storage;
            reobject.polesite = site;
            reobject.dvaspect = DVASPECT_CONTENT;
            reobject.dwFlags = REO_BELOWBASELINE;
            reobject.dwUser = dwUser;
            richEditOle.InsertObject(ref reobject);

            Marshal.Release(oleObject);
            Marshal.Release(unknown);
            Marshal.Release(site);
            Marshal.Release(storage);
            Marshal.Release(lockBytes);
        }

        /// <summary>
        /// 列出所有嵌入的对象(按字符位置的先后)
        /// </summary>
        public List<REOBJECT> GetObjects()
        {
            List<REOBJECT> list = new List<REOBJECT>();
            if (richEditOle == null)
                return list;
            int count = richEditOle.GetObjectCount();
            for (int i = 0; i < count; i++)
            {
                REOBJECT reobject = new REOBJECT();
                reobject.cbStruct = Marshal.SizeOf(typeof(REOBJECT));
                if (richEditOle.GetObject(i, ref reobject, REO_GETOBJ_POLEOBJ) != 0)
                    continue;
                //文本框自己仍持有该对象,这里不多占一次引用
                Marshal.Release(reobject.poleobj);
                list.Add(reobject);
            }
            return list;
        }
    }
}
