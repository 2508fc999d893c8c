using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using Framework.Library.Enum;
using Framework.Library.Struct;
using Framework.Utility;
using Xunit;

namespace Framework.Tests
{
    /// <summary>
    /// An eAP's side, in an AppDomain of its own: Framework.Utility starts there with no connection,
    /// as in an eAP's process, and has to find the service and reach it by itself.
    /// </summary>
    public class EAPDomain : MarshalByRefObject
    {
        /// <summary>Writes a global setting through Configuration; true when Exist then finds it</summary>
        public bool WritesAndFindsAGlobalSetting()
        {
            Configuration config = new Configuration();
            for (int attempt = 0; attempt < 50; attempt++)
            {
                try
                {
                    config.Write("TestServiceEAP", SettingScope.GlobalSetting, "Volume", "7", new ArrayList { "configs", "audio" });
                    break;
                }
                catch (Exception)
                {
                    Thread.Sleep(200); // the service is still opening its channel
                }
            }
            return config.Exist("TestServiceEAP", SettingScope.GlobalSetting, "Volume");
        }

        /// <summary>
        /// Creates a password, which the service writes, after a read of the framework key that found
        /// none; true when the password then checks out here
        /// </summary>
        public bool ChecksThePasswordItCreates()
        {
            if (PasswordManager.PasswordHintExists(PasswordManager.Target.PASSWORD))
            {
                return false;
            }
            return PasswordManager.CreateNewPassword("abc123", "abc123", "my hint", false) == PasswordManager.OpResult.OK
                && PasswordManager.IsPasswordCorrect("abc123");
        }

        /// <summary>
        /// Uses ProcessCtrl while no service runs, then once the connection stands (handed over as
        /// ServiceConnection does); true when a program then runs through it
        /// </summary>
        public bool RunsAProgramOnceConnected(string marker)
        {
            Assert.Throws<NullReferenceException>(() => new ProcessCtrl().KillProcess("sleep"));
            typeof(RemoteManager).GetField("rmtObjProcess", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Framework.Model.Controller.ProcessCtrl());

            ProcessParam touch = new ProcessParam();
            touch.FileName = "/usr/bin/touch";
            touch.Arguments = "\"" + marker + "\"";
            new ProcessCtrl().ExecuteProcess(ProcessRunType.Sync, touch);
            return System.IO.File.Exists(marker);
        }

        /// <summary>Sets a notification; its message as it arrives back through the event, or null</summary>
        public string HearsANotification()
        {
            Notification notification = new Notification();
            string received = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            notification.NotificationArrivedEvent += (id, msg, icon, app, work, arg, severity) =>
            {
                received = msg;
                arrived.Set();
            };
            notification.SetNotification("Battery low", "battery.ico", "eAP.exe", NotifySeverity.Warning);
            // The service waits about 12 s for the Notification Center's mutex, which Mono keeps per process
            arrived.WaitOne(30000);
            return received;
        }
    }
}
