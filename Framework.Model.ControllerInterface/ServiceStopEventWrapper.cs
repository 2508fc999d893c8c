using System;

namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// Lives in the client and is handed to the service's event, so that the service calls back
    /// into the client, which raises ServiceStopEventLocally there.
    /// </summary>
    public class ServiceStopEventWrapper : MarshalByRefObject
    {
        public event OnServiceStopEventHandler ServiceStopEventLocally;

        public void LocallyServiceStoppedEvent()
        {
            if (ServiceStopEventLocally != null)
            {
                ServiceStopEventLocally();
            }
        }

        /// <summary>Lives as long as the client holds it</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
