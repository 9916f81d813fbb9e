/*
 * Routes taps on local notifications to handlers chosen by action id. The handlers come in through
 * the constructor. Init subscribes to LocalNotificationCenter, so no tap is routed before Init is
 * called, and each extra call adds another subscription.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvirex.Services.NotificationActionTapServices;
using Plugin.LocalNotification;
using Plugin.LocalNotification.EventArgs;

namespace Cyvirex.Platforms.Common.Services.NotificationServices
{
    /// <summary>
    /// Hands each tapped notification to the registered handler with the same action id.
    /// </summary>
    public class NotificationService
    {
        private readonly IEnumerable<INotificationActionTapped> _actionTappedHandlers;

        public NotificationService(IEnumerable<INotificationActionTapped> actionTappedHandlers)
        {
            _actionTappedHandlers = actionTappedHandlers;
        }

        public void Init()
        {
            LocalNotificationCenter.Current.NotificationActionTapped += OnNotificationActionTapped;
        }

        private void OnNotificationActionTapped(NotificationActionEventArgs e)
        {
            // Only the first handler with a matching ActionId runs, and an id with no handler is
            // ignored. The returned task is discarded, so its exceptions are not observed here.
            _ = _actionTappedHandlers.FirstOrDefault(h => h.ActionId == e.ActionId)?.OnActionTapped(e);
        }
    }
}
