using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Framework.Library
{
    /// <summary>
    /// Helpers shared by the bar, the controllers and the eAPs
    /// </summary>
    public static class Helper
    {
        private const int SW_RESTORE = 9;
        private const int SlideSteps = 10;
        private const int SlideStepDelay = 15; // ms

        /// <summary>Held for the life of the process once its single instance check passed</summary>
        private static Mutex singleInstanceMutex = null;

        /// <summary>
        /// The folder of the Notification Center: the framework's BaseFolder
        /// </summary>
        public static string NotificationLoc
        {
            get { return Convert.ToString(ETFRegistryConfig.GetValue(Registry.LocalMachine, "BaseFolder")); }
        }

        /// <summary>
        /// AppearanceChange as WMIAlririoCheck recorded it (0 when absent)
        /// </summary>
        public static uint AppearanceChangeValue
        {
            get
            {
                object value = ETFRegistryConfig.GetValue(Registry.LocalMachine, "AppearanceChange");
                return (value == null) ? 0u : Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// True for the first instance of the program that the GUID names. A later instance gets
        /// false, and the window of the first one (the caption, of the class if one is given) is
        /// brought to the front.
        /// </summary>
        public static bool SingleInstance(string caption, string guid, string className)
        {
            bool createdNew;
            Mutex mutex = new Mutex(true, guid, out createdNew);
            if (createdNew)
            {
                singleInstanceMutex = mutex;
                return true;
            }

            mutex.Close();
            IntPtr hWnd = Win32Lib.FindWindow(className, caption);
            if (hWnd != IntPtr.Zero)
            {
                Win32Lib.ShowWindow(hWnd, SW_RESTORE);
                Win32Lib.SetForegroundWindow(hWnd);
            }
            return false;
        }

        /// <summary>
        /// The framework runs on Windows XP and later
        /// </summary>
        public static bool IsOSSupported()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version >= new Version(5, 1);
        }

        /// <summary>
        /// The program of the default browser, from the open command registered for http
        /// </summary>
        public static string GetDefaultBrowser()
        {
            string command = null;
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command", false))
            {
                if (key != null)
                {
                    command = Convert.ToString(key.GetValue("", null)).Trim();
                }
            }
            if (string.IsNullOrEmpty(command))
            {
                throw new InvalidOperationException("No default browser is registered.");
            }

            if (command.StartsWith("\""))
            {
                int end = command.IndexOf('"', 1);
                return (end < 0) ? command.Substring(1) : command.Substring(1, end - 1);
            }
            int space = command.IndexOf(' ');
            return (space < 0) ? command : command.Substring(0, space);
        }

        /// <summary>
        /// Moves the window of this program that the handle names from where it stands to (x, y)
        /// in a few steps. slideIn tells whether the window comes into view or leaves it.
        /// </summary>
        public static void Slide(IntPtr hWnd, bool slideIn, int x, int y)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return;
            }

            Point from = control.Location;
            for (int step = 1; step <= SlideSteps; step++)
            {
                control.Location = new Point(from.X + (x - from.X) * step / SlideSteps,
                                             from.Y + (y - from.Y) * step / SlideSteps);
                control.Update();
                Thread.Sleep(SlideStepDelay);
            }
        }
    }
}
