using System;
using System.Globalization;
using Microsoft.Win32;
using Framework.Library.Enum;

namespace Framework.Library
{
    /// <summary>
    /// The framework's settings under its registry key, machine-wide (HKLM) and per user (HKCU).
    /// </summary>
    public static class ETFRegistryConfig
    {
        /// <summary>The framework key, under HKLM and under HKCU</summary>
        public const string FrameworkKey = @"Software\Alririo\Empowering Technology 3.0\Framework";

        /// <summary>A value under the framework key of the root; null when absent</summary>
        internal static object GetValue(RegistryKey root, string name)
        {
            using (RegistryKey key = root.OpenSubKey(FrameworkKey, false))
            {
                return (key == null) ? null : key.GetValue(name, null);
            }
        }

        private static void SetValue(RegistryKey root, string name, object value)
        {
            using (RegistryKey key = root.CreateSubKey(FrameworkKey))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Machine-wide settings
        /// </summary>
        public static class HKLM
        {
            /// <summary>EnableLog = 1: the controllers write their failures to Servicelog.ini</summary>
            public static bool EnableLog
            {
                get { return Convert.ToString(GetValue(Registry.LocalMachine, "EnableLog")) == "1"; }
            }

            /// <summary>Alririo = 1: the machine is of the framework's own maker (set by WMIAlririoCheck)</summary>
            public static bool Alririo
            {
                get { return Convert.ToString(GetValue(Registry.LocalMachine, "Alririo")) == "1"; }
            }

            /// <summary>LanguageOverride: a culture name that replaces the user's UI culture</summary>
            public static CultureInfo LanguageOverride
            {
                get
                {
                    string name = Convert.ToString(GetValue(Registry.LocalMachine, "LanguageOverride"));
                    if (name != "")
                    {
                        try
                        {
                            return new CultureInfo(name);
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                    return System.Threading.Thread.CurrentThread.CurrentUICulture;
                }
            }

            /// <summary>SupportURL: the page that the context menu's Online Support opens</summary>
            public static string SupportURL
            {
                get { return Convert.ToString(GetValue(Registry.LocalMachine, "SupportURL")); }
            }
        }

        /// <summary>
        /// Settings of the current user
        /// </summary>
        public static class HKCU
        {
            /// <summary>Dock: the edge the bar docks at (top when absent)</summary>
            public static ABEdge Dock
            {
                get
                {
                    object value = GetValue(Registry.CurrentUser, "Dock");
                    return (value == null) ? ABEdge.ABE_TOP : (ABEdge)Convert.ToInt32(value);
                }
                set { SetValue(Registry.CurrentUser, "Dock", (int)value); }
            }

            /// <summary>eTabPosX: the show tab's left edge; -1 (also when absent) centres it</summary>
            public static int eTabPosX
            {
                get
                {
                    object value = GetValue(Registry.CurrentUser, "eTabPosX");
                    return (value == null) ? -1 : Convert.ToInt32(value);
                }
                set { SetValue(Registry.CurrentUser, "eTabPosX", value); }
            }
        }
    }
}
