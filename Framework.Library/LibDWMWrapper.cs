using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Framework.Library
{
    /// <summary>
    /// Desktop Window Manager (glass) calls
    /// </summary>
    public static class LibDWMWrapper
    {
        public static class NativeMethods
        {
            /// <summary>
            /// How far the glass frame reaches into a window's client area; -1 covers all of it
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct Margins
            {
                public int Left;
                public int Right;
                public int Top;
                public int Bottom;
            }
        }

        /// <summary>
        /// Extends the glass frame into the form, where desktop composition is on
        /// </summary>
        public static void ExtendFrame(Form form, ref NativeMethods.Margins margins)
        {
            if (Win32Lib.DwmIsCompositionEnabled())
            {
                Win32Lib.DwmExtendFrameIntoClientArea(form.Handle, ref margins);
            }
        }
    }
}
