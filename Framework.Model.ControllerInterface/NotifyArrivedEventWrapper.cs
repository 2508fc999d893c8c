using System;

namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// Lives in the client and is handed to the service's event, so that the service calls back
    /// into the client, which raises NotifyArrivedEventLocally there.
    /// </summary>
    public class NotifyArrivedEventWrapper : MarshalByRefObject
    {
        public event NotifyArrivedEventHandler NotifyArrivedEventLocally;

        public void LocallyNotificationArrivedEvent(object sender, uint sessionId, string msg, string iconPath, string appPath, string workPath, string arg, int severity)
        {
            if (NotifyArrivedEventLocally != null)
            {
                NotifyArrivedEventLocally(sender, sessionId, msg, iconPath, appPath, workPath, arg, severity);
            }
        }

        /// <summary>Lives as long as the client holds it</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
