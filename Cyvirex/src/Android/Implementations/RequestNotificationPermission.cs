/*
 * Meets the notification permission interface on Android with no behavior:
 * AskNotificationPermission returns at once and OnPermissionCompletion is never raised.
 */
using System;
using Cyvirex.Services.NotificationServices;

namespace Cyvirex.Android.Implementations
{
    public class RequestNotificationPermission : IRequestNotificationPermission
    {
        public event EventHandler<bool> OnPermissionCompletion;

        public void AskNotificationPermission()
        {

        }
    }
}
