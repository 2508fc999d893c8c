/*
 * Exercises the framework's utility classes end to end, calling them and then checking what they
 * return and what they leave behind in files, the registry, running processes and events. xUnit
 * builds a new instance of the class for each test, so the constructor opens the service
 * connection before every test body runs. Some state is shared across tests rather than owned by
 * one: the Framework key under HKLM (reached through TestRegistry.FrameworkKey), the process-wide
 * current directory, processes named "sleep" and the controller singleton. Tests that switch the
 * current directory restore it in a finally block, so a failing call does not leak the change.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Framework.Library.Enum;
using Framework.Library.Struct;
using Framework.Model.Controller;
using Framework.Utility;
using Xunit;

namespace Framework.Tests
{
    public class UtilityTests
    {
        /// <summary>
        /// Runs before every test method, so each test starts with ServiceConnection already open.
        /// </summary>
        public UtilityTests()
        {
            ServiceConnection.Open();
        }

        [Fact]
        public void ConfigurationWritesReadsFindsAndRemovesInBothScopes()
        {
            Configuration config = new Configuration();
            // The same write, read, exist and remove sequence is run once per scope, so each scope
            // is checked on its own.
            foreach (SettingScope scope in new[] { SettingScope.GlobalSetting, SettingScope.UserSetting })
            {
                // The last argument is a list of path segments, and Read hands values back as an
                // ArrayList. One write of "7" reads back as the one-element list {"7"}.
                config.Write("TestEAP", scope, "Volume", "7", new ArrayList { "configs", "audio" });
                Assert.Equal(new ArrayList { "7" }, config.Read("TestEAP", scope, "Volume"));
                Assert.True(config.Exist("TestEAP", scope, "Volume"));

                config.Remove("TestEAP", scope, "Volume");
                Assert.False(config.Exist("TestEAP", scope, "Volume"));
                // Assert.Empty fails on null, so this also shows that Read returns an empty list,
                // not null, for a removed setting.
                Assert.Empty(config.Read("TestEAP", scope, "Volume"));
            }
        }

        [Fact]
        public void ConfigurationKeepsValuesApartPerEAPAndScopeAndReplacesInPlace()
        {
            Configuration config = new Configuration();
            ArrayList place = new ArrayList { "configs" };
            config.Write("TestEAP1", SettingScope.GlobalSetting, "Mode", "global", place);
            config.Write("TestEAP1", SettingScope.UserSetting, "Mode", "user", place);
            config.Write("TestEAP2", SettingScope.GlobalSetting, "Mode", "other", place);
            // A second write to the same EAP, scope and name replaces the value. Read then gives
            // the single entry "global again", not two entries.
            config.Write("TestEAP1", SettingScope.GlobalSetting, "Mode", "global again", place);

            Assert.Equal(new ArrayList { "global again" }, config.Read("TestEAP1", SettingScope.GlobalSetting, "Mode"));
            Assert.Equal(new ArrayList { "user" }, config.Read("TestEAP1", SettingScope.UserSetting, "Mode"));
            Assert.Equal(new ArrayList { "other" }, config.Read("TestEAP2", SettingScope.GlobalSetting, "Mode"));

            // Removing all three entries leaves nothing behind for the next run.
            config.Remove("TestEAP1", SettingScope.GlobalSetting, "Mode");
            config.Remove("TestEAP1", SettingScope.UserSetting, "Mode");
            config.Remove("TestEAP2", SettingScope.GlobalSetting, "Mode");
        }

        [Fact]
        public void FileCreatesOpensReadsWritesAndDeletes()
        {
            Framework.Utility.File file = new Framework.Utility.File();
            // The file is created inside a fresh temporary folder, and the whole folder is deleted
            // at the end.
            string folder = TestRegistry.TempFolder();
            string path = Path.Combine(folder, "data.txt");

            using (StreamWriter writer = file.CreateText(path))
            {
                writer.Write("first");
            }
            using (StreamReader reader = file.OpenText(path))
            {
                Assert.Equal("first", reader.ReadToEnd());
            }
            // OpenWrite starts at byte 0 without truncating, so 'F' overwrites 'f' and the file
            // becomes "First", still 5 bytes.
            using (FileStream stream = file.OpenWrite(path))
            {
                stream.WriteByte((byte)'F');
            }
            using (FileStream stream = file.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                // Seeking to the end before writing appends the byte, so "First" becomes "First!".
                stream.Seek(0, SeekOrigin.End);
                stream.WriteByte((byte)'!');
            }
            using (FileStream stream = file.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (StreamReader reader = new StreamReader(stream))
            {
                Assert.Equal("First!", reader.ReadToEnd());
            }
            // The length is the five letters plus '!', which is 6.
            Assert.Equal(6, file.OpenRead(path).Length);

            Assert.True(file.DeleteFile(path));
            // A second delete of the same path returns false instead of throwing.
            Assert.False(file.DeleteFile(path));
            Assert.True(file.DeleteDIR(folder, true));
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void FileWritesThePasswordAndHintToTheHiddenPartition()
        {
            string folder = TestRegistry.TempFolder();
            string previous = Environment.CurrentDirectory;
            // SetHiddenPartPassHint writes relative to the current directory, so the directory
            // points at the temp folder only while the call runs.
            Environment.CurrentDirectory = folder;
            try
            {
                Assert.True(new Framework.Utility.File().SetHiddenPartPassHint("secret", "my hint"));
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
            // The stand-in maps the first free drive, D:, as a folder of that name.
            Assert.Equal(new[] { "[MyData]", "PD=secret", "HT=my hint" }, System.IO.File.ReadAllLines(Path.Combine(folder, "D:", "aimdrs.dat")));
        }

        [Fact]
        public void RegistryOpensHKCULocallyAndHKLMThroughTheController()
        {
            Framework.Utility.Registry registry = new Framework.Utility.Registry();
            // Both roots take the same create, write and read-back path, so a value only reads
            // back if each root resolves to a working key.
            foreach (RegistryRoot root in new[] { RegistryRoot.HKCU, RegistryRoot.HKLM })
            {
                using (Microsoft.Win32.RegistryKey key = registry.CreateSubKey(root, @"Software\FrameworkTest"))
                {
                    // The value is set through the key returned by CreateSubKey and then read back
                    // through a separate OpenSubKey call.
                    key.SetValue("Root", root.ToString());
                }
                using (Microsoft.Win32.RegistryKey key = registry.OpenSubKey(root, @"Software\FrameworkTest", false))
                {
                    Assert.Equal(root.ToString(), key.GetValue("Root"));
                }
            }
            // Registry key names are limited to 255 characters, so a 256-character name cannot be
            // opened, and OpenSubKey returns null instead of throwing.
            Assert.Null(registry.OpenSubKey(RegistryRoot.HKLM, new string('k', 256), false));
        }

        [Fact]
        public void ProcessCtrlWaitsForASyncProgramAndKillsAnAsyncOne()
        {
            Framework.Utility.ProcessCtrl process = new Framework.Utility.ProcessCtrl();
            string marker = Path.Combine(TestRegistry.TempFolder(), "ran");
            ProcessParam sync = new ProcessParam();
            sync.FileName = "/bin/sh";
            // The shell sleeps 0.3 s before touching the marker. The marker only exists right
            // after ExecuteProcess if the Sync run waited for the process to exit.
            sync.Arguments = "-c \"sleep 0.3; touch '" + marker + "'\"";
            process.ExecuteProcess(ProcessRunType.Sync, sync);
            Assert.True(System.IO.File.Exists(marker));

            ProcessParam async = new ProcessParam();
            async.FileName = "/bin/sleep";
            async.Arguments = "30";
            // In the Async run the call returns while "sleep 30" keeps running, which the next
            // assertion checks.
            process.ExecuteProcess(ProcessRunType.Async, async);
            Assert.NotEmpty(Process.GetProcessesByName("sleep"));

            process.KillProcess("sleep");
            // A killed process may take a moment to disappear, so the test polls up to 20 times at
            // 100 ms, about 2 s, before asserting.
            for (int wait = 0; wait < 20 && Process.GetProcessesByName("sleep").Length > 0; wait++)
            {
                Thread.Sleep(100);
            }
            Assert.Empty(Process.GetProcessesByName("sleep"));

            // An eAP that used ProcessCtrl before it had a connection reaches the service once it has one
            AppDomain domain = AppDomain.CreateDomain("eAP", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // EAPDomain is created in a separate AppDomain and used through the returned
                // proxy, so its ProcessCtrl call is made from that domain.
                EAPDomain eap = (EAPDomain)domain.CreateInstanceAndUnwrap(typeof(EAPDomain).Assembly.FullName, typeof(EAPDomain).FullName);
                Assert.True(eap.RunsAProgramOnceConnected(Path.Combine(TestRegistry.TempFolder(), "ran")));
            }
            finally
            {
                // The domain is unloaded in finally, so it does not outlive the test when an
                // assertion fails.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void NotificationDeliversItsValuesUnchangedAndTellsWhenTheServiceStops()
        {
            bool created;
            // The Notification Center runs: it holds its mutex.
            using (Mutex center = new Mutex(true, "Global\\NotificationCore_0", out created))
            {
                Notification notification = new Notification();
                object[] received = null;
                ManualResetEvent arrived = new ManualResetEvent(false);
                ManualResetEvent stopped = new ManualResetEvent(false);
                // The handler copies all seven arguments into one array and signals the test
                // thread, which waits on the event instead of polling.
                notification.NotificationArrivedEvent += (id, msg, icon, app, work, arg, severity) =>
                {
                    received = new object[] { id, msg, icon, app, work, arg, severity };
                    arrived.Set();
                };
                notification.ServiceStoppedEvent += () => stopped.Set();

                ProcessParam click = new ProcessParam();
                click.FileName = "eAP.exe";
                click.WorkingDirectory = "/opt/eap";
                click.Arguments = "-show";
                notification.SetNotification("Battery low", "battery.ico", click, NotifySeverity.Warning);

                Assert.True(arrived.WaitOne(5000));
                // The ProcessParam fields arrive as the app, working directory and argument
                // values, the id as unsigned 0, and Warning as the int 1.
                Assert.Equal(new object[] { 0u, "Battery low", "battery.ico", "eAP.exe", "/opt/eap", "-show", 1 }, received);

                // A subscriber that fails, as a client that is gone does, is dropped after its first failure
                int failures = 0;
                // The failing handler is attached to the controller singleton itself, next to the
                // delivery that reaches the Notification client.
                NotificationCtrlSingleton.notificationControl.OnNotifyArrivedEvent += delegate
                {
                    Interlocked.Increment(ref failures);
                    throw new InvalidOperationException("the client is gone");
                };
                // Two rounds are sent with a 500 ms pause after each. A failure count of 1 shows
                // the throwing handler ran in the first round only.
                for (int round = 0; round < 2; round++)
                {
                    arrived.Reset();
                    notification.SetNotification("Battery low", "battery.ico", click, NotifySeverity.Warning);
                    Assert.True(arrived.WaitOne(5000));
                    Thread.Sleep(500);
                }
                Assert.Equal(1, failures);

                // Stopping the controller must raise ServiceStoppedEvent on the client, which sets
                // the stopped event.
                NotificationCtrlSingleton.notificationControl.ServiceStop();
                Assert.True(stopped.WaitOne(5000));
            }
        }

        /// <summary>
        /// This native entry writes an item into the driver's data directly, outside the Int15
        /// class. The OBR test uses it to produce a change that Int15 did not make itself.
        /// </summary>
        [DllImport("libint15stub.so")]
        private static extern int Int15Write(int item, byte[] data, int size);

        [Fact]
        public void Int15ReachesTheBiosThroughTheLocalDriverWhenWMIIsMissing()
        {
            Int15 bios = new Int15();
            // WMI is not there: INT15Ctrl records that INT15 is forced.
            Assert.Equal("1", Microsoft.Win32.Registry.LocalMachine.OpenSubKey(TestRegistry.FrameworkKey).GetValue("ForceInt15"));

            // Supervisor goes from absent to set, is checked with the right and the wrong
            // password, then is removed. User stays absent throughout, so the two types are kept
            // apart.
            Assert.False(bios.CheckPasswordExistence(PasswordType.Supervisor));
            Assert.True(bios.SetPassword(PasswordType.Supervisor, "bios1234"));
            Assert.True(bios.CheckPasswordExistence(PasswordType.Supervisor));
            Assert.True(bios.CheckPassword(PasswordType.Supervisor, "bios1234"));
            Assert.False(bios.CheckPassword(PasswordType.Supervisor, "bios9999"));
            Assert.False(bios.CheckPasswordExistence(PasswordType.User));
            Assert.True(bios.EnDisablePassword(true, PasswordType.Supervisor));
            Assert.True(bios.RemoveBIOSPassword(PasswordType.Supervisor));
            Assert.False(bios.CheckPasswordExistence(PasswordType.Supervisor));

            Assert.True(bios.SetBootSequence(new[] { 3, 1, 2 }));
            Assert.Equal(new[] { 3, 1, 2 }, bios.GetBootSequence());
            Assert.True(bios.SetAssetTag("ASSET-42"));
            Assert.Equal("ASSET-42", bios.GetAssetTag());
            Assert.True(bios.SetFastBootStatus(true));
            Assert.True(bios.GetFastBootStatus());
            // Items that were never set read as false, an empty array and 0.
            Assert.False(bios.GetD2DEnableStatus());
            Assert.Equal(new byte[0], bios.GetSerPortState(1));
            Assert.Equal(0, bios.GetParPortState(1));

            ManualResetEvent pushed = new ManualResetEvent(false);
            bios.OBRStatePushedEvent += () => pushed.Set();
            // The handler is attached and the event enabled before the native write, so the push
            // raises OBRStatePushedEvent.
            Assert.True(bios.EnableOBREvent(true));
            Int15Write(8, new byte[] { 1 }, 1); // the OBR key is pushed
            Assert.True(pushed.WaitOne(5000));
            Assert.Equal(1, bios.GetOBRState());
            // After clearing, GetOBRState returns 0 again.
            bios.ClearOBRState();
            Assert.Equal(0, bios.GetOBRState());
        }

        [Fact]
        public void Int15BootSequenceEndsAt255()
        {
            Int15 bios = new Int15();
            // 255 ends the sequence: {5, 4, 255, 7} reads back as {5, 4}, and anything after the
            // terminator is dropped.
            Assert.True(bios.SetBootSequence(new[] { 5, 4, 255, 7 }));
            Assert.Equal(new[] { 5, 4 }, bios.GetBootSequence());
            // Sixteen entries with no 255 all read back.
            Assert.True(bios.SetBootSequence(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 }));
            Assert.Equal(16, bios.GetBootSequence().Length);
        }

        [Fact]
        public void PasswordManagerCreatesChecksAndChangesThePassword()
        {
            // The arguments are the password, its confirmation, the hint and a flag. Six
            // characters with letters and digits are accepted.
            Assert.Equal(PasswordManager.OpResult.OK, PasswordManager.CreateNewPassword("abc123", "abc123", "my hint", false));
            Assert.True(PasswordManager.IsPasswordCorrect("abc123"));
            Assert.False(PasswordManager.IsPasswordCorrect("abc124"));
            Assert.Equal("my hint", PasswordManager.ReadPasswordHint(PasswordManager.Target.HINT));
            Assert.True(PasswordManager.PasswordHintExists(PasswordManager.Target.HINT));
            // Kept encrypted, not as written
            Assert.NotEqual("abc123", Microsoft.Win32.Registry.LocalMachine.OpenSubKey(TestRegistry.FrameworkKey).GetValue("PDATA"));

            // A wrong current password is refused, so the old password stays in force.
            Assert.Equal(PasswordManager.OpResult.PASSWORD_WRONG, PasswordManager.ChangePassword("wrong", "new456", "new456", "", false));
            // Passing an empty hint along with the change leaves no hint, as the check after it
            // shows.
            Assert.Equal(PasswordManager.OpResult.OK, PasswordManager.ChangePassword("abc123", "new456", "new456", "", false));
            Assert.True(PasswordManager.IsPasswordCorrect("new456"));
            Assert.False(PasswordManager.PasswordHintExists(PasswordManager.Target.HINT));
        }

        [Fact]
        public void PasswordManagerRefusesBadLengthCharactersAndConfirmation()
        {
            // Three characters are too short and thirteen are too long, while the six- and
            // seven-character passwords in these tests pass the length check.
            Assert.Equal(PasswordManager.OpResult.INVALID_LENGTH, PasswordManager.CreateNewPassword("abc", "abc", "", false));
            Assert.Equal(PasswordManager.OpResult.INVALID_LENGTH, PasswordManager.CreateNewPassword("abcdefghijklm", "abcdefghijklm", "", false));
            // This password contains a space and '!', and one of them is refused.
            Assert.Equal(PasswordManager.OpResult.INVALID_CHARACTER, PasswordManager.CreateNewPassword("abc d!", "abc d!", "", false));
            // '.', ';' and '=' pass the length and character checks, so the only fault left is the
            // differing confirmation.
            Assert.Equal(PasswordManager.OpResult.PASSWORD_INCONSISTENCY, PasswordManager.CreateNewPassword("a.b;c=d", "a.b;c=e", "", false));
        }

        [Fact]
        public void ERProtectionReadsBackAsSet()
        {
            PasswordManager.IsERProtectionEnabled = true;
            Assert.True(PasswordManager.IsERProtectionEnabled);
            PasswordManager.IsERProtectionEnabled = false;
            Assert.False(PasswordManager.IsERProtectionEnabled);
        }

        [Fact]
        public void EAPHelperAnswersFromTheFrameworkKeyAndTheScreen()
        {
            // With AppearanceChange and Alririo set to 1, the helper reports SystemDefault and
            // NAP. LanguageOverride sets the culture GetCurrentUICulture returns.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(TestRegistry.FrameworkKey))
            {
                key.SetValue("AppearanceChange", 1);
                key.SetValue("Alririo", 1);
                key.SetValue("LanguageOverride", "fr-FR");
            }
            // With the bar docked at the top, the start position sits just below it.
            Framework.Library.ETFRegistryConfig.HKCU.Dock = ABEdge.ABE_TOP;

            Assert.Equal(UIStyle.SystemDefault, eAPHelper.GetCurrentUITheme());
            Assert.Equal(MachineType.NAP, eAPHelper.GetMachineType());
            Assert.Equal("fr-FR", eAPHelper.GetCurrentUICulture().Name);
            // GetUICulture follows the thread's culture, not the override.
            Assert.Equal(Thread.CurrentThread.CurrentUICulture.ToString(), eAPHelper.GetUICulture());
            Assert.Equal(DPISetting.NormalFonts, eAPHelper.GetDPISetting());
            Assert.False(eAPHelper.IsOSSupport()); // Linux is not a supported Windows
            // A fresh GUID is held by no other instance, so the check passes.
            Assert.Equal(SingleInstanceCheck.PASS, eAPHelper.SingleInstanceCheck(Guid.NewGuid().ToString(), "Test eAP"));
            int screenWidth = System.Windows.Forms.Screen.GetWorkingArea(new Rectangle()).Width;
            // The window is centred horizontally and placed 10 below the bar. For example, a
            // 1024-wide working area gives x = (1024 - 200) / 2 = 412.
            Assert.Equal(new Point((screenWidth - 200) / 2, Framework.Library.Constant.AppBarHeight + 10), eAPHelper.GetApStartPosition(new Size(200, 100)));

            // Writing 0 to the same values flips both answers, so they are read again on each
            // call.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(TestRegistry.FrameworkKey))
            {
                key.SetValue("AppearanceChange", 0);
                key.SetValue("Alririo", 0);
            }
            Assert.Equal(UIStyle.WindowsXPStyle, eAPHelper.GetCurrentUITheme());
            Assert.Equal(MachineType.Misc, eAPHelper.GetMachineType());
        }

        [Fact]
        public void LoggerWritesMessagesAtOrAboveItsSeverity()
        {
            string folder = TestRegistry.TempFolder();
            string previous = Environment.CurrentDirectory;
            // The Logger constructor fixes the log file location from the current directory, so
            // Framework.log lands in the temp folder.
            Environment.CurrentDirectory = folder;
            Logger logger;
            try
            {
                logger = new Logger(LogSeverityLevel.Warn, "TestLogger");
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
            // Info is below the Warn threshold and is dropped. Error is written with its level,
            // logger name and message.
            logger.Log(LogSeverityLevel.Info, "below the severity");
            logger.Log(LogSeverityLevel.Error, "at or above the severity");

            string log = System.IO.File.ReadAllText(Path.Combine(folder, "Framework.log"));
            Assert.Contains("ERROR TestLogger - at or above the severity", log);
            Assert.DoesNotContain("below the severity", log);
        }
    }
}
