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

        public static string TempFolder()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(path);
            return path;
        }
    }
}
