using System;
using System.Runtime.InteropServices;

namespace Framework.Library.Struct
{
    /// <summary>
    /// Win32 APPBARDATA: what SHAppBarMessage is told about an appbar
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct APPBARDATA
    {
        public int cbSize;
        public IntPtr hWnd;
        public int uCallbackMessage;
        public uint uEdge;
        public RECT rc;
        public IntPtr lParam;
    }
}
