/*
 * Asks for notification permission; the bool answer comes back through OnPermissionCompletion.
 */
using System;

namespace Cyvirex.Services.NotificationServices
{
    public interface IRequestNotificationPermission
    {
        event EventHandler<bool> OnPermissionCompletion;
        void AskNotificationPermission();
    }
}
