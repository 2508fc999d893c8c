using Framework.Library.Enum;
using Framework.Library.Struct;

namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// The service's notification controller: queues notifications and dispatches them to its clients
    /// </summary>
    public interface INotificationCtrl
    {
        event NotifyArrivedEventHandler OnNotifyArrivedEvent;
        event OnServiceStopEventHandler OnServiceStop;

        void SetNotification(string Message, string IconPath, string ClickAction, NotifySeverity Severity);
        void SetNotification(string Message, string IconPath, ProcessParam ClickAction, NotifySeverity Severity);
        void LaunchNotificationCenter();
    }
}
