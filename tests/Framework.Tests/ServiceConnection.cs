using System.Reflection;
using Framework.Model.Controller;

namespace Framework.Tests
{
    /// <summary>
    /// Hands the real 004 controllers to Framework.Utility's RemoteManager, as the IPC connection
    /// to the service would, so that the 007 classes reach them.
    /// </summary>
    static class ServiceConnection
    {
        static ServiceConnection()
        {
            TestRegistry.NewFrameworkKey(Microsoft.Win32.Registry.LocalMachine).Close();
            Set("rmtObjInt15", new INT15Ctrl());
            Set("rmtObjReg", new RegistryAccessCtrl());
            Set("rmtObjFile", new FileAccessCtrl());
            Set("rmtObjProcess", new ProcessCtrl());
            Set("rmtObjNotify", NotificationCtrlSingleton.notificationControl);
            Set("rmtObjConfig", new ConfigCtrl());
        }

        private static void Set(string field, object controller)
        {
            typeof(Framework.Utility.RemoteManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, controller);
        }

        /// <summary>Makes sure the controllers are in place</summary>
        public static void Open()
        {
        }
    }
}
