/*
 * Runs two command-line tools in process by invoking their non-public Main through reflection.
 * GACInstaller with -p writes publisher policy files and a command script into the current
 * directory. The check tool reads the machine type from the HKLM framework key, records the check
 * there and may start SysMonitor.exe from the base folder. The current directory is process-wide,
 * so each test switches it and restores it in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Xunit;

namespace Framework.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void GACInstallerPolicyRedirectsEachAssemblyToTheNewVersion()
        {
            // The policy files are written to the current directory, so it points at a fresh
            // folder while Main runs.
            string folder = TestRegistry.TempFolder();
            string previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                typeof(GACInstaller.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "-p" } });
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }

            // Eleven policy configs and the same number of lines in genPolicy.cmd.
            Assert.Equal(11, Directory.GetFiles(folder, "policy.3.0.*.config").Length);
            Assert.Equal(11, File.ReadAllLines(Path.Combine(folder, "genPolicy.cmd")).Length);

            XmlDocument policy = new XmlDocument();
            policy.Load(Path.Combine(folder, "policy.3.0.Framework.Library.config"));
            XmlNamespaceManager ns = new XmlNamespaceManager(policy.NameTable);
            // The policy elements lie in the asm.v1 namespace, so the XPath queries need a prefix
            // bound to it; unprefixed names would not match.
            ns.AddNamespace("a", "urn:schemas-microsoft-com:asm.v1");
            XmlElement identity = (XmlElement)policy.SelectSingleNode("//a:assemblyIdentity", ns);
            XmlElement redirect = (XmlElement)policy.SelectSingleNode("//a:bindingRedirect", ns);
            Assert.Equal("Framework.Library", identity.GetAttribute("name"));
            Assert.Equal("3036420f80dd6947", identity.GetAttribute("publicKeyToken"));
            // Versions 3.0.3001.0 to 3.0.3008.0 are all redirected to 3.0.3009.0.
            Assert.Equal("3.0.3001.0-3.0.3008.0", redirect.GetAttribute("oldVersion"));
            Assert.Equal("3.0.3009.0", redirect.GetAttribute("newVersion"));

            // The document as built: its redirect lies in the binding namespace, and a writer that
            // checks namespaces, as the .NET Framework's Save does, takes it
            XmlDocument built = (XmlDocument)typeof(GACInstaller.Policy).GetMethod("createPolicyXml", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { "Framework.Library", "3036420f80dd6947", null, "3.0.3001.0", "3.0.3008.0", "3.0.3009.0" });
            // The whole path from assemblyBinding down to bindingRedirect must resolve with the
            // namespace prefix.
            Assert.NotNull(built.SelectSingleNode("//a:assemblyBinding/a:dependentAssembly/a:bindingRedirect", ns));
            built.Save(XmlWriter.Create(new StringWriter()));
        }

        /// <summary>
        /// Runs WMIAlririoCheck's Main from the base folder, where a SysMonitor.exe records that it ran.
        /// </summary>
        private static bool RunAlririoCheck(string machineType, out RegistryKey result)
        {
            // A fresh folder for each run keeps a launched marker from an earlier run from being
            // found.
            string baseFolder = TestRegistry.TempFolder();
            string monitor = Path.Combine(baseFolder, "SysMonitor.exe");
            // The script writes launched into its working directory, which tells the test whether
            // the monitor ran and where it was started.
            File.WriteAllText(monitor, "#!/bin/sh\necho ran > \"$PWD/launched\"\n");
            Process.Start("chmod", "+x \"" + monitor + "\"").WaitForExit();

            using (RegistryKey key = TestRegistry.NewFrameworkKey(Registry.LocalMachine))
            {
                key.SetValue("MachineType", machineType);
                // AppearanceChange starts at 2, so a reset to 0 can be seen afterwards.
                key.SetValue("AppearanceChange", "2");
                key.SetValue("BaseFolder", baseFolder);
            }

            Type check = Assembly.Load("WMIAlririoCheck").GetType("WMIAlririoCheck.WMIAlririoCheck");
            // This static field keeps its value across runs in the same process and is set again
            // before every run.
            check.GetField("nbSelected", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            string previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = baseFolder;
            try
            {
                check.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }

            // The key is reopened after Main and handed to the caller through out for its checks.
            result = Registry.LocalMachine.OpenSubKey(TestRegistry.FrameworkKey);
            string launched = Path.Combine(baseFolder, "launched");
            // Polls every 100 ms up to 50 times; when the monitor is not started, the whole 5 s
            // passes before false is returned.
            for (int wait = 0; wait < 50 && !File.Exists(launched); wait++)
            {
                Thread.Sleep(100);
            }
            return File.Exists(launched);
        }

        [Fact]
        public void WMIAlririoCheckLaunchesTheMonitorOnMachineTypeOneAndRecordsTheCheck()
        {
            RegistryKey key;
            Assert.True(RunAlririoCheck("1", out key));
            // The check is recorded as the integer 1.
            Assert.Equal(1, key.GetValue("AlririoCheckDone"));
            // AppearanceChange goes from 2 to 0 after the run.
            Assert.Equal(0, key.GetValue("AppearanceChange"));
        }

        [Fact]
        public void WMIAlririoCheckLeavesTheMonitorAloneOnOtherMachineTypes()
        {
            RegistryKey key;
            Assert.False(RunAlririoCheck("0", out key));
            // The check is recorded even when the monitor is left alone.
            Assert.Equal(1, key.GetValue("AlririoCheckDone"));
        }
    }
}
