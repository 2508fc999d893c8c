using System;
using System.Runtime.InteropServices;
using Framework.Library.Enum;
using Framework.Library.Struct;

namespace Framework.Library
{
    /// <summary>
    /// The Win32 functions, messages and constants that the framework calls.
    /// </summary>
    public static class Win32Lib
    {
        #region Constants

        /// <summary>GetDeviceCaps index: logical pixels per inch along the width</summary>
        public const int LOGPIXELSX = 88;
        /// <summary>GetDeviceCaps index: logical pixels per inch along the height</summary>
        public const int LOGPIXELSY = 90;
        /// <summary>Sent to all top-level windows when desktop composition is enabled or disabled</summary>
        public const int WM_DWMCOMPOSITIONCHANGED = 0x031E;
        /// <summary>First message number that a program may use for its own messages</summary>
        public const int WM_USER = 0x0400;

        /// <summary>
        /// Window messages the AppBar handles
        /// </summary>
        public enum WindowsMessages
        {
            WM_ACTIVATE = 0x0006,
            WM_WINDOWPOSCHANGED = 0x0047,
            WM_DISPLAYCHANGE = 0x007E,
            WM_WTSSESSION_CHANGE = 0x02B1,
            WM_DWMCOMPOSITIONCHANGED = Win32Lib.WM_DWMCOMPOSITIONCHANGED,
            /// <summary>Posted by the launcher to slide the bar in or out</summary>
            WM_EASYPORTAL_HIDE_APPBAR_CALLED_BY_LAUNCHER = WM_USER + 0x100,
            /// <summary>Posted by an eAP started from an app button to slide the bar in or out</summary>
            WM_EASYPORTAL_HIDE_APPBAR_CLICKED_BY_APPBUTTONS = WM_USER + 0x101
        }

        #endregion

        #region kernel32

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool DefineDosDevice(int dwFlags, string lpDeviceName, string lpTargetPath);

        [DllImport("kernel32.dll")]
        public static extern uint GetLogicalDrives();

        [DllImport("kernel32.dll")]
        public static extern uint WTSGetActiveConsoleSessionId();

        [DllImport("kernel32.dll")]
        public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        #endregion

        #region user32 / gdi32

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("user32.dll")]
        public static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref POINT psize, IntPtr hdcSrc, ref POINT pptSrc, int crKey, ref int pblend, int dwFlags);

        /// <summary>
        /// The cursor position in screen coordinates. WinForms' Cursor.Position asks the windowing
        /// system for it (on Windows, GetCursorPos itself), so it holds where no user32 exists.
        /// </summary>
        public static bool GetCursorPos(out POINT lpPoint)
        {
            System.Drawing.Point position = System.Windows.Forms.Cursor.Position;
            lpPoint = new POINT(position.X, position.Y);
            return true;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int RegisterWindowMessage(string msg);

        [DllImport("user32.dll", EntryPoint = "MoveWindow")]
        private static extern bool NativeMoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        /// <summary>
        /// Moves and sizes a window. A window of this program is moved through its WinForms control,
        /// which keeps the control's bounds in step (and which is MoveWindow on Windows).
        /// </summary>
        public static bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint)
        {
            System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(hWnd);
            if (control != null)
            {
                control.SetBounds(X, Y, nWidth, nHeight);
                return true;
            }
            return NativeMoveWindow(hWnd, X, Y, nWidth, nHeight, bRepaint);
        }

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(SMIndex nIndex);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        #endregion

        #region shell32 / dwmapi / wtsapi32

        [DllImport("shell32.dll")]
        public static extern uint SHAppBarMessage(uint dwMessage, ref APPBARDATA pData);

        [DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled")]
        private static extern int NativeDwmIsCompositionEnabled(out bool pfEnabled);

        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref LibDWMWrapper.NativeMethods.Margins pMarInset);

        /// <summary>
        /// True when desktop composition (glass) is on; false where the DWM is missing.
        /// </summary>
        public static bool DwmIsCompositionEnabled()
        {
            try
            {
                bool enabled;
                return NativeDwmIsCompositionEnabled(out enabled) == 0 && enabled;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        [DllImport("wtsapi32.dll")]
        public static extern bool WTSRegisterSessionNotification(IntPtr hWnd, int dwFlags);

        [DllImport("wtsapi32.dll")]
        public static extern bool WTSUnRegisterSessionNotification(IntPtr hWnd);

        #endregion
    }
}
