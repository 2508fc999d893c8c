/*
 * Test service plug-in, ID 7 and always ready, that records each session change.
 * HandleSessionChangeProc adds the change to the static Received list under a lock on that list
 * and then sets Handled, so a test can wait on Handled and then read the list.
 */
using System.Collections.Generic;
using System.ServiceProcess;
using System.Threading;
using Framework.PluginInterface;

namespace Framework.Tests.Plugins
{
    /// <summary>
    /// A service plug-in that keeps the session changes it is handed
    /// </summary>
    public class TestServicePlugin : IServicePlugin
    {
        public static readonly List<SessionChangeDescription> Received = new List<SessionChangeDescription>();
        public static readonly AutoResetEvent Handled = new AutoResetEvent(false);

        public int ID { get { return 7; } }
        public bool Ready { get { return true; } }

        public void HandleSessionChangeProc(SessionChangeDescription changeDescription)
        {
            lock (Received)
            {
                Received.Add(changeDescription);
            }
            Handled.Set();
        }
    }
}
