using Microsoft.Win32;

namespace Framework.Tests
{
    /// <summary>
    /// The framework key, which the tests clear before they set it up. HKLM and HKCU lie in the
    /// temporary folder that tests/run.sh hands to Mono.
    /// </summary>
    static class TestRegistry
    {
        public const string FrameworkKey = @"Software\Alririo\Empowering Technology 3.0\Framework";

        public static RegistryKey NewFrameworkKey(RegistryKey root)
        {
            root.DeleteSubKeyTree(FrameworkKey, false);
            return root.CreateSubKey(FrameworkKey);
        }

        /// <summary>The test plug-ins' assembly (test data), built beside the tests</summary>
        public static readonly string PluginAssembly = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Framework.Tests.Plugins.dll");

        /// <summary>Removes every eAP registration</summary>
        public static void ClearRegistrations()
        {
            Registry.LocalMachine.DeleteSubKeyTree(FrameworkKey + @"\Plugins", false);
        }

        /// <summary>
        /// Registers an eAP as its installer would, with images of the given colour as files
        /// </summary>
        public static void RegisterEAP(string key, int id, string appName, string program, string menuPlugin, string servicePlugin, System.Drawing.Color colour)
        {
            string images = TempFolder();
            using (RegistryKey registration = Registry.LocalMachine.CreateSubKey(FrameworkKey + @"\Plugins\" + key))
            {
                registration.SetValue("ID", id);
                registration.SetValue("AppName", appName);
                registration.SetValue("FilePath", program);
                registration.SetValue("MenuPlugin", menuPlugin);
                registration.SetValue("ServicePlugin", servicePlugin);
                foreach (string name in new[] { "CommercialImage", "ConsumerImageNormal", "ConsumerImageHover", "ConsumerImagePressed", "AppNameImage" })
                {
                    string file = System.IO.Path.Combine(images, name + ".png");
                    using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(40, name == "AppNameImage" ? 10 : 40))
                    {
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
                        {
                            g.Clear(colour);
                        }
                        image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    registration.SetValue(name, file);
                }
            }
        }

        public static string TempFolder()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(path);
            return path;
        }
    }
}
