// Stand-in for the Notification Center (Framework.NotificationCenter.exe), a program outside this
// project that ETService's NotificationCtrl starts from HKLM BaseFolder to show the notifications.
// It starts and ends; the eAPs hear of each notification through their own event all the same.
namespace Framework.NotificationCenter
{
    static class NotificationCenter
    {
        static void Main()
        {
        }
    }
}
