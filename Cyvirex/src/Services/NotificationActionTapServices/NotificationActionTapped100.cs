/*
 * Handles notification action id 100 by logging the tap through LogService, with the request's
 * title, its notification id and this class's name. When Request is null, the title is null and
 * the id is 0.
 */
using System.Threading.Tasks;
using Cyvirex.Services.LogServices;
using Plugin.LocalNotification.EventArgs;

namespace Cyvirex.Services.NotificationActionTapServices
{
    public class NotificationActionTapped100 : INotificationActionTapped
    {
        private readonly LogService _logService;

        public NotificationActionTapped100(LogService logService) => _logService = logService;

        public int ActionId => 100;

        public Task OnActionTapped(NotificationActionEventArgs e) =>
            _logService.LogEvent(ActionId, e.Request?.Title, e.Request?.NotificationId ?? 0, nameof(NotificationActionTapped100));
    }
}
