using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using Framework.Host;
using Framework.Model.Controller;
using Framework.PluginInterface;

namespace Framework.Service
{
    /// <summary>
    /// The framework's Windows service: publishes the controllers over IPC for the eAPs
    /// (Framework.Utility's RemoteManager), tells them when it stops, and hands session changes
    /// to the eAPs' service plug-ins.
    /// </summary>
    public class ETService : ServiceBase
    {
        /// <summary>The IPC port that RemoteManager's URLs name (ipc://EmpoweringTechnology/...)</summary>
        public const string PortName = "EmpoweringTechnology";

        private IpcChannel channel = null;
        private readonly List<IServicePlugin> servicePlugins = new List<IServicePlugin>();

        public ETService()
        {
            ServiceName = "ETService";
            CanStop = true;
            CanHandleSessionChangeEvent = true;
        }

        static void Main()
        {
            ServiceBase.Run(new ETService());
        }

        protected override void OnStart(string[] args)
        {
            PublishControllers();
            LoadServicePlugins();
        }

        protected override void OnStop()
        {
            NotificationCtrlSingleton.notificationControl.ServiceStop();
            if (channel != null)
            {
                ChannelServices.UnregisterChannel(channel);
                channel = null;
            }
        }

        /// <summary>
        /// Each service plug-in gets the change on a thread of its own, so that none can hold up
        /// the service or the others (IServicePlugin's remarks).
        /// </summary>
        protected override void OnSessionChange(SessionChangeDescription changeDescription)
        {
            foreach (IServicePlugin plugin in servicePlugins)
            {
                IServicePlugin target = plugin;
                Thread handler = new Thread(delegate() { target.HandleSessionChangeProc(changeDescription); });
                handler.IsBackground = true;
                handler.Start();
            }
        }

        private void PublishControllers()
        {
            IDictionary ipcProps = new Hashtable();
            ipcProps["name"] = "ipc";
            ipcProps["portName"] = PortName;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Only the Administrators may connect, as RemoteManager's own channel allows
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                ipcProps["authorizedGroup"] = sid.Translate(typeof(NTAccount)).ToString();
            }
            BinaryServerFormatterSinkProvider serverProv = new BinaryServerFormatterSinkProvider();
            serverProv.TypeFilterLevel = TypeFilterLevel.Full; // the clients hand in their event wrappers
            channel = new IpcChannel(ipcProps, new BinaryClientFormatterSinkProvider(), serverProv);
            try
            {
                ChannelServices.RegisterChannel(channel, true);
            }
            catch (RemotingException)
            {
                // Mono's IPC channel (a Unix socket) cannot be secured
                ChannelServices.RegisterChannel(channel, false);
            }

            RemotingServices.Marshal(new INT15Ctrl(), "Int15Object");
            RemotingServices.Marshal(new RegistryAccessCtrl(), "RegObject");
            RemotingServices.Marshal(new FileAccessCtrl(), "FileObject");
            RemotingServices.Marshal(new ProcessCtrl(), "ProcessObject");
            RemotingServices.Marshal(NotificationCtrlSingleton.notificationControl, "NotificationObj");
            RemotingServices.Marshal(new ConfigCtrl(), "ConfigObj");
        }

        private void LoadServicePlugins()
        {
            foreach (Application app in new AppHost().ApplicationsCollection)
            {
                if (app.ServicePluginAssemblyFilePath == "")
                {
                    continue;
                }
                try
                {
                    foreach (Type type in Assembly.LoadFrom(app.ServicePluginAssemblyFilePath).GetTypes())
                    {
                        if (typeof(IServicePlugin).IsAssignableFrom(type) && !type.IsAbstract)
                        {
                            servicePlugins.Add((IServicePlugin)Activator.CreateInstance(type));
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Service plug-in of {0} not loaded: {1}", app.AppName, e.Message);
                }
            }
        }
    }
}
