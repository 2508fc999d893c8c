/*
 * Mirrors the Win32 POINT layout for interop and converts to a System.Drawing.Point.
 */
using System.Runtime.InteropServices;

namespace Framework.Library.Struct
{
    /// <summary>
    /// Win32 POINT: a position in pixels
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Explicit, so callers must cast; X and Y carry over unchanged.
        /// </summary>
        public static explicit operator System.Drawing.Point(POINT p)
        {
            return new System.Drawing.Point(p.X, p.Y);
        }
    }
}
