/*
 * Starts and ends programs for a remote client: ExecuteProcess builds a Process from a
 * ProcessParam and may block until it exits, and KillProcess ends processes by name.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting.Lifetime;
using Framework.Library.Enum;
using Framework.Library.Struct;
using Framework.Model.ControllerInterface;

namespace Framework.Model.Controller
{
    public class ProcessCtrl : MarshalByRefObject, IProcessCtrl
    {
        /// <summary>
        /// Starts the program; Async returns at once, Sync when the program has ended
        /// </summary>
        public void ExecuteProcess(ProcessRunType RunType, ProcessParam startInfo)
        {
            Process process = new Process();
            process.StartInfo.FileName = startInfo.FileName;
            process.StartInfo.WorkingDirectory = startInfo.WorkingDirectory;
            process.StartInfo.Arguments = startInfo.Arguments;
            process.Start();
            // Any run type other than Async waits, so the remote call returns only after the
            // program has ended.
            if (RunType != ProcessRunType.Async)
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Ends every process of that name
        /// </summary>
        public void KillProcess(string ProcessName)
        {
            // No matching process gives an empty array, and nothing happens.
            foreach (Process process in Process.GetProcessesByName(ProcessName))
            {
                // A process may exit between the listing and Kill; catching the exception lets the
                // loop go on to the rest.
                try
                {
                    process.Kill();
                }
                catch (InvalidOperationException)
                {
                    // it has ended already
                }
            }
        }

        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // Lease times can be changed only while the lease is Initial; a zero InitialLeaseTime
            // gives a lease that never expires.
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }
    }
}
