using System;
using System.Drawing;
using Framework.Library.Struct;

namespace Framework.Library
{
    /// <summary>
    /// Drawing on layered windows
    /// </summary>
    public static class DrawingHelper
    {
        private const int ULW_ALPHA = 0x02;
        /// <summary>BLENDFUNCTION { AC_SRC_OVER, 0, 255, AC_SRC_ALPHA } packed into its four bytes</summary>
        private const int BlendSourceAlpha = 0x01FF0000;

        /// <summary>
        /// Shows the bitmap, with its per-pixel alpha, as the window's content at the given position
        /// </summary>
        public static void ApplyAlphaBlendedMap(IntPtr hWnd, Bitmap bitmap, POINT position)
        {
            IntPtr screenDc = Win32Lib.GetDC(IntPtr.Zero);
            IntPtr memDc = Win32Lib.CreateCompatibleDC(screenDc);
            IntPtr hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
            IntPtr oldBitmap = Win32Lib.SelectObject(memDc, hBitmap);
            try
            {
                POINT size = new POINT(bitmap.Width, bitmap.Height);
                POINT source = new POINT(0, 0);
                int blend = BlendSourceAlpha;
                Win32Lib.UpdateLayeredWindow(hWnd, screenDc, ref position, ref size, memDc, ref source, 0, ref blend, ULW_ALPHA);
            }
            finally
            {
                Win32Lib.ReleaseDC(IntPtr.Zero, screenDc);
                Win32Lib.SelectObject(memDc, oldBitmap);
                Win32Lib.DeleteObject(hBitmap);
                Win32Lib.DeleteDC(memDc);
            }
        }
    }
}
