// Stands in for Plugin.LocalNotification: the notification service and the types the app's shared
// code and its Android start-up use. Creating a notification channel and showing a notification
// reach the phone, so they are reported as device: lines; a tap on a notification action comes
// back through NotificationActionTapped.
using System;
using System.Threading.Tasks;
using Plugin.LocalNotification.AndroidOption;
using Plugin.LocalNotification.EventArgs;
using Plugin.LocalNotification.Platforms;
using Stubs;

namespace Plugin.LocalNotification
{
    public delegate void NotificationActionTappedEventHandler(NotificationActionEventArgs e);

    public interface INotificationService
    {
        event NotificationActionTappedEventHandler NotificationActionTapped;
        Task<bool> Show(NotificationRequest notificationRequest);
    }

    public static class LocalNotificationCenter
    {
        static INotificationService current;
        public static INotificationService Current => current ??= new NotificationServiceImpl();

        /// <summary>A new phone: the notification service of the app that ran before is gone.</summary>
        public static void Reset() => current = null;

        public static bool CreateNotificationChannel(NotificationChannelRequest channelRequest = null)
        {
            channelRequest ??= new NotificationChannelRequest();
            PhoneHost.Report($"notification channel {channelRequest.Id} \"{channelRequest.Name}\"");
            return true;
        }
    }

    public class NotificationRequest
    {
        public int NotificationId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public NotificationRequestSchedule Schedule { get; set; } = new NotificationRequestSchedule();
    }

    public class NotificationRequestSchedule
    {
        public DateTime? NotifyTime { get; set; }
    }
}

namespace Plugin.LocalNotification.EventArgs
{
    public class NotificationActionEventArgs : System.EventArgs
    {
        public int ActionId { get; set; }
        public NotificationRequest Request { get; set; }
    }
}

namespace Plugin.LocalNotification.AndroidOption
{
    public class NotificationChannelRequest
    {
        public string Id { get; set; } = "Plugin.LocalNotification.GENERAL";
        public string Name { get; set; } = "General";
        public string Description { get; set; } = string.Empty;
    }
}

namespace Plugin.LocalNotification.Platforms
{
    public class NotificationServiceImpl : INotificationService
    {
        public event NotificationActionTappedEventHandler NotificationActionTapped;

        public Task<bool> Show(NotificationRequest notificationRequest)
        {
            var when = notificationRequest.Schedule?.NotifyTime is DateTime time ? $" at {time:yyyy-MM-dd HH:mm}" : "";
            PhoneHost.Report($"notification {notificationRequest.NotificationId} \"{notificationRequest.Title}\"{when}: {notificationRequest.Description}");
            return Task.FromResult(true);
        }

        /// <summary>The user tapped an action of a shown notification.</summary>
        public void OnNotificationActionTapped(NotificationActionEventArgs e) => NotificationActionTapped?.Invoke(e);
    }
}
