using System.Runtime.InteropServices;

namespace Framework.Library.Struct
{
    /// <summary>
    /// Win32 RECT: left, top, right and bottom edges in pixels
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }
}
