using System;

namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// Lives in the client and is handed to the service's event, so that the service calls back
    /// into the client, which raises OBRPushedEventLocally there.
    /// </summary>
    public class OnOBRPushedEventWrapper : MarshalByRefObject
    {
        public event OnOBRPushedEventHandler OBRPushedEventLocally;

        public void LocallyOBRPushedEvent()
        {
            if (OBRPushedEventLocally != null)
            {
                OBRPushedEventLocally();
            }
        }

        /// <summary>Lives as long as the client holds it</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
