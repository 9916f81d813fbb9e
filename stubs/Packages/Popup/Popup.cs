// Stands in for Rg.Plugins.Popup (shared part): PopupPage, its animation settings and
// PopupNavigation with a real popup stack, which the stand-in phone prints and taps.
// (Popup.Init(Context) is Android and lives in stubs/Android.)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Exceptions;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Stubs;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public IPopupAnimation Animation { get; set; }
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
        public bool HasKeyboardOffset { get; set; } = true;
        public bool HasSystemPadding { get; set; } = true;

        /// <summary>The removal under way, so a second pop of this page while closing gets the same task.</summary>
        internal Task DisappearingTransactionTask { get; set; }
    }
}

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }
}

namespace Rg.Plugins.Popup.Interfaces.Animations
{
    public interface IPopupAnimation { }
}

namespace Rg.Plugins.Popup.Animations
{
    // Popups open and close at once on the stand-in phone; the settings are kept, not played.
    public class ScaleAnimation : IPopupAnimation
    {
        public bool HasBackgroundAnimation { get; set; }
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
    }
}

namespace Rg.Plugins.Popup.Exceptions
{
    public class RGPopupStackInvalidException : Exception
    {
        public RGPopupStackInvalidException(string message) : base(message) { }
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        static IPopupNavigation _instance;
        public static IPopupNavigation Instance => _instance ??= new PopupNavigationImpl();

        /// <summary>Forgets all popups (a new app start on the phone).</summary>
        public static void Reset() => _instance = null;
    }

    sealed class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> _popupStack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => _popupStack;

        /// <summary>Shows the popup over the app: on the stack, in the app's tree, appearing.</summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (_popupStack.Contains(page))
                throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
            _popupStack.Add(page);
            page.Parent = Application.Current;
            page.SendAppearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the top popup on the phone's next turn, as the platform removes it after the call
        /// returns; popping the same page again meanwhile gets the same removal.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            if (_popupStack.Count == 0)
                throw new RGPopupStackInvalidException("No Page in PopupStack");
            var page = _popupStack.Last();
            if (page.DisappearingTransactionTask != null)
                return page.DisappearingTransactionTask;

            var removed = new TaskCompletionSource<object>();
            page.DisappearingTransactionTask = removed.Task;
            PhoneHost.Loop.BeginInvoke(() =>
            {
                try
                {
                    _popupStack.Remove(page);
                    page.SendDisappearing();
                    page.Parent = null;
                    removed.SetResult(null);
                }
                catch (Exception e) { removed.SetException(e); }
                finally { page.DisappearingTransactionTask = null; }
            });
            return removed.Task;
        }
    }
}
