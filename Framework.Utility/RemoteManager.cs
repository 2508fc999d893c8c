/*
 * Hands out lazily created remoting proxies for six controller interfaces served by a local
 * service over IPC. Each static property returns its cached field and, while that field is null,
 * calls EstablishConnection with the matching Operation. EstablishConnection first checks the
 * cached service state in ServicesInfo, then builds and registers one IpcChannel shared by all
 * proxies, and finally fills only the field for the requested operation. Callers get null when the
 * service is absent or inactive or when setup fails.
 */
using System;
using System.Collections;
using Framework.Model.ControllerInterface;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Runtime.Remoting;
using Framework.Library;

namespace Framework.Utility
{
    class RemoteManager
    {
        /// <summary>The remote object of type NotificationCtrl</summary>
        public static INotificationCtrl NotifyController
        {
            get
            {
                // A null result is not remembered as a failure, so every read of this property
                // repeats the connection attempt until a proxy is stored.
                if (rmtObjNotify == null) 
                    EstablishConnection(Operation.Notify);
                return rmtObjNotify;
            }
        }
        /// <summary>The remote object of type INT15Ctrl</summary>
        public static IINT15Ctrl Int15Controller
        {
            get
            {
                if (rmtObjInt15 == null) 
                    EstablishConnection(Operation.INT15);
                return rmtObjInt15;
            }
        }
        /// <summary>The remote object of type FileAccessCtrl</summary>
        public static IFileAccessCtrl FileController
        {
            get
            {
                if (rmtObjFile == null) 
                    EstablishConnection(Operation.FileAccess);
                return rmtObjFile;
            }
        }
        /// <summary>The remote object of type RegistryAccessCtrl</summary>
        public static IRegistryAccessCtrl RegController
        {
            get
            {
                if (rmtObjReg == null) 
                    EstablishConnection(Operation.RegistryAccess);
                return rmtObjReg;
            }
        }
        /// <summary>The remote object of type ProcessCtrl</summary>
        public static IProcessCtrl RemoteObjectProcess
        {
            get
            {
                if (rmtObjProcess == null) 
                    EstablishConnection(Operation.ProcessControl);
                return rmtObjProcess;
            }
        }
        /// <summary>The remote object of type ConfigCtrl</summary>
        public static IConfigCtrl RemoteObjectConfiguration
        {
            get
            {
                if (rmtObjConfig == null) 
                    EstablishConnection(Operation.Configuration);
                return rmtObjConfig;
            }
        }
        /// <summary>Enumeration to specify the type of remote object</summary>
        enum Operation
        {
            /// <summary>
            /// Each member selects exactly one field and one remote URI in the switch of
            /// EstablishConnection; a member without a matching case sets nothing, and its property
            /// keeps returning null.
            /// </summary>
            Notify,
            INT15,
            FileAccess,
            RegistryAccess,
            ProcessControl,
            Configuration
        }

        /// <summary>
        /// Shared by every proxy below; built and registered once per successful setup and not
        /// unregistered here.
        /// </summary>
        private static IpcChannel ipcChannel = null;
        private static IINT15Ctrl rmtObjInt15 = null;
        private static IFileAccessCtrl rmtObjFile = null;
        private static IRegistryAccessCtrl rmtObjReg = null;
        private static IProcessCtrl rmtObjProcess = null;
        private static INotificationCtrl rmtObjNotify = null;
        private static IConfigCtrl rmtObjConfig = null;

        /// <summary>Establish IPC connection, only if service is enabled</summary>
        static void EstablishConnection(Operation ConnectTo)
        {
            // ServicesInfo computes these flags once in its static constructor, so the first call
            // here can trigger the service check and its wait of up to five seconds, and later
            // changes in service state go unnoticed.
            if (ServicesInfo.ETService.Present && ServicesInfo.ETService.Active)
            {
                if (ipcChannel == null)
                {
                    // Restrict the connection to the Administrators only
                    SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);                    
                    IDictionary ipcProps = new Hashtable();
                    ipcProps["name"] = "ipc";
                    // A new GUID as the port name gives this channel a pipe name of its own, so
                    // separate processes using this class do not collide.
                    ipcProps["portName"] = Guid.NewGuid().ToString();
                    // In milliseconds.
                    ipcProps["connectionTimeout"] = 500;
                    // Translating the SID yields the group name in the system's own language, so
                    // the Administrators group is matched on localized systems too.
                    ipcProps["authorizedGroup"] = sid.Translate(typeof(NTAccount)).ToString();
                    BinaryServerFormatterSinkProvider serverProv = new BinaryServerFormatterSinkProvider();
                    serverProv.TypeFilterLevel = TypeFilterLevel.Full;
                    BinaryClientFormatterSinkProvider clientProv = new BinaryClientFormatterSinkProvider();
                    ipcChannel = new IpcChannel(ipcProps, clientProv, serverProv);
                    try
                    {
                        // Registration with security required is tried first; on RemotingException
                        // the same channel is registered again with security off.
                        ChannelServices.RegisterChannel(ipcChannel, true);
                    }
                    catch (RemotingException)
                    {
                        // The INI entry is written only when logging is enabled in the registry
                        // config, and its key only records which failure path ran.
                        if (ETFRegistryConfig.HKLM.EnableLog)
                            Win32Lib.WritePrivateProfileString("Int15.cs", "EstablishConnection0", "RemotingException", @"C:\Alririo\Servicelog.ini");
                        // Mono's IPC channel (a Unix socket) cannot be secured
                        ChannelServices.RegisterChannel(ipcChannel, false);
                    }    
                    catch (Exception)
                    {
                        if (ETFRegistryConfig.HKLM.EnableLog)
                            Win32Lib.WritePrivateProfileString("Int15.cs", "EstablishConnection1", "OtherException", @"C:\Alririo\Servicelog.ini");
                        // Clearing the channel skips the proxy step below and makes the next call
                        // build a new channel from the start.
                        ipcChannel = null;
                    }
                }

                if (ipcChannel != null)
                {
                    try
                    {
                        // Activator.GetObject only builds a proxy for the URI and does not contact
                        // the server, so a missing remote object shows up at the first method
                        // call.
                        switch (ConnectTo)
                        {
                            case Operation.INT15:
                                rmtObjInt15 =
                                  (IINT15Ctrl)Activator.GetObject(typeof(IINT15Ctrl), "ipc://EmpoweringTechnology/Int15Object");
                                break;
                            case Operation.RegistryAccess:
                                rmtObjReg =
                                  (IRegistryAccessCtrl)Activator.GetObject(typeof(IRegistryAccessCtrl), "ipc://EmpoweringTechnology/RegObject");
                                break;
                            case Operation.FileAccess:
                                rmtObjFile =
                                  (IFileAccessCtrl)Activator.GetObject(typeof(IFileAccessCtrl), "ipc://EmpoweringTechnology/FileObject");
                                break;
                            case Operation.ProcessControl:
                                rmtObjProcess =
                                  (IProcessCtrl)Activator.GetObject(typeof(IProcessCtrl), "ipc://EmpoweringTechnology/ProcessObject");
                                break;
                            case Operation.Notify:
                                rmtObjNotify =
                                 (INotificationCtrl)Activator.GetObject(typeof(INotificationCtrl), "ipc://EmpoweringTechnology/NotificationObj");
                                break;
                            case Operation.Configuration:
                                rmtObjConfig =
                                  (IConfigCtrl)Activator.GetObject(typeof(IConfigCtrl), "ipc://EmpoweringTechnology/ConfigObj");
                                break;
                        }
                    }
                    catch (Exception) { }
                }
            }
        }
    }    
}
