/*
 * Opens and creates registry keys under HKLM or HKCU for a remote client, as a remoting object
 * whose lease never expires.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using Microsoft.Win32;
using Framework.Library.Enum;
using Framework.Model.ControllerInterface;

namespace Framework.Model.Controller
{
    public class RegistryAccessCtrl : MarshalByRefObject, IRegistryAccessCtrl
    {
        private static RegistryKey Root(RegistryRoot regRoot)
        {
            // Any root other than HKLM maps to HKEY_CURRENT_USER of the account running this
            // process, not of the caller.
            return (regRoot == RegistryRoot.HKLM) ? Registry.LocalMachine : Registry.CurrentUser;
        }

        public RegistryKey OpenSubKey(RegistryRoot regRoot, string name, bool writeable)
        {
            // Returns null when the key does not exist.
            return Root(regRoot).OpenSubKey(name, writeable);
        }

        public RegistryKey CreateSubKey(RegistryRoot regRoot, string subkey)
        {
            // An existing key is opened rather than reported as an error.
            return Root(regRoot).CreateSubKey(subkey);
        }

        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }
    }
}
