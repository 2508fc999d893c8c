/*
 * Relays notification and service-stop signals from a remote notification controller to local
 * events. It also forwards posting requests and the notification-center launch to that controller.
 * The constructor links each controller event to a wrapper, whose local event calls a handler
 * here. That handler re-raises the signal as NotificationArrivedEvent or ServiceStoppedEvent when
 * anyone has subscribed.
 */
namespace Framework.Utility
{
	using System;
    using Framework.Utility.CommonFunctions;
    using Framework.Model.ControllerInterface;

	public class Notification
	{
		private readonly INotificationCtrl NotifyController;
        public delegate void LocalNotifyArrivedHandle(uint sessionId, string msg, string iconPath, string appPath, string workPath, string arg, int severity);
        public event LocalNotifyArrivedHandle NotificationArrivedEvent;

        public delegate void LocalServiceStoppedHandler();
        public event LocalServiceStoppedHandler ServiceStoppedEvent;

        /// <summary>
        /// Each construction makes new wrappers and adds a fresh pair of subscriptions on the
        /// controller; nothing in this class removes them.
        /// </summary>
        public Notification()
        {
            NotifyController = RemoteManager.NotifyController;
            NotifyArrivedEventWrapper wrapper = new NotifyArrivedEventWrapper();
            ServiceStopEventWrapper svcwrapper = new ServiceStopEventWrapper();
            svcwrapper.ServiceStopEventLocally += new OnServiceStopEventHandler(svcwrapper_ServiceStopEventLocally);
            wrapper.NotifyArrivedEventLocally += new NotifyArrivedEventHandler(wrapper_NotificationArrivedEventLocally);
            // The controller event is tied to the wrapper's method, not to this instance's
            // handler; the handler runs only when the wrapper raises its local event.
            NotifyController.OnNotifyArrivedEvent += new NotifyArrivedEventHandler(wrapper.LocallyNotificationArrivedEvent);
            NotifyController.OnServiceStop += new OnServiceStopEventHandler(svcwrapper.LocallyServiceStoppedEvent);
        }

        private void svcwrapper_ServiceStopEventLocally()
        {
            if (null != ServiceStoppedEvent)
                ServiceStoppedEvent();
        }

        /// <summary>
        /// Drops the sender and passes the remaining fields on in the same order.
        /// </summary>
        public void wrapper_NotificationArrivedEventLocally(object sender, uint sessionId, string msg, string iconPath, string appPath, string workPath, string arg, int severity)
        {
            if (null != this.NotificationArrivedEvent)
            {
                this.NotificationArrivedEvent(sessionId, msg, iconPath, appPath, workPath, arg, severity);
            }
        }

		#region public method

        public void SetNotification(string Message, string IconPath, string ClickAction, Library.Enum.NotifySeverity Severity)
		{
            NotifyController.SetNotification(Message, IconPath, ClickAction, Severity);
		}

        /// <summary>
        /// Same as the string overload, except that the click action is a ProcessParam.
        /// </summary>
        public void SetNotification(string Message, string IconPath, Framework.Library.Struct.ProcessParam ClickAction, Library.Enum.NotifySeverity Severity)
        {
            NotifyController.SetNotification(Message, IconPath, ClickAction, Severity);
        }

        public void LaunchNotificationCenter()
        {
            NotifyController.LaunchNotificationCenter();
        }

		#endregion
	}
}
