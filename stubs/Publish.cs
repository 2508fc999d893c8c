// Stand-in for the .NET Framework's GAC publisher (System.EnterpriseServices.Internal.Publish),
// which Mono does not implement. GACInstaller compiles it in where the build is not on Windows.
// It hands each call on to Mono's GAC tool, gacutil, waits for it and leaves gacutil's own
// messages on the console: a missing file or an assembly without a strong name is refused there.
using System.Diagnostics;
using System.IO;

namespace System.EnterpriseServices.Internal
{
    class Publish
    {
        /// <summary>Installs the assembly file in the GAC (gacutil -i)</summary>
        public void GacInstall(string AssemblyPath)
        {
            Gacutil("-i \"" + AssemblyPath.Replace('\\', Path.DirectorySeparatorChar) + "\"");
        }

        /// <summary>Removes the assembly of that file from the GAC (gacutil -u, by its name)</summary>
        public void GacRemove(string AssemblyPath)
        {
            Gacutil("-u \"" + Path.GetFileNameWithoutExtension(AssemblyPath.Replace('\\', Path.DirectorySeparatorChar)) + "\"");
        }

        private static void Gacutil(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("gacutil", arguments);
            start.UseShellExecute = false;
            using (Process gacutil = Process.Start(start))
            {
                gacutil.WaitForExit();
            }
        }
    }
}
