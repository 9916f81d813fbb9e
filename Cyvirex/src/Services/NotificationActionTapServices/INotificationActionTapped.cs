using System.Threading.Tasks;
using Plugin.LocalNotification.EventArgs;

namespace Cyvirex.Services.NotificationActionTapServices
{
    /// <summary>
    /// Handles a tapped notification whose action id is ActionId.
    /// </summary>
    public interface INotificationActionTapped
    {
        int ActionId { get; }
        Task OnActionTapped(NotificationActionEventArgs e);
    }
}
