using Microsoft.Extensions.DependencyInjection;
using Cyvirex.Extensions;
using Cyvirex.Templates.Alerts.SimpleAlerts;
using Cyvirex.Templates.Alerts.SimplePrompts;
using Cyvirex.Templates.Pages.Base;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Cyvirex.Services.NavigationServices
{
    /// <summary>
    /// Service used for all navigation logic.
    /// </summary>
    public class NavigationService
    {
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Tracks the view model of the tab last made visible, across calls.
        /// </summary>
        private Cyvirex.ViewModels.Base.BaseViewModel _previousTabViewModel = null;

        /// <summary>
        /// Constructor for <see cref="NavigationService"/>.
        /// </summary>
        /// <param name="serviceProvider">Dependency service for resolving services</param>
        public NavigationService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Closes the top most popup.
        /// </summary>
        public Task ClosePopupAsync() => PopupNavigation.Instance.PopAsync(animate: false);

        /// <summary>
        /// Closes the top most page.
        /// </summary>
        public async Task ClosePageAsync()
        {
            // Navigation is skipped without any message when the current page's checks fail.
            if (!await ValidationHelper())
                return;

            HeadingBase.SetCurrentView();

            await Application.Current.MainPage.Navigation.PopAsync(animated: false);
        }

        /// <summary>
        /// Pushes an existing page to the navigation stack.
        /// </summary>
        /// <param name="page">page to be pushed</param>
        public async Task OpenPageAsync(Page page)
        {
            if (!await ValidationHelper())
                return;

            // Set to null when the page is not a HeadingFooterPage.
            HeadingBase.CurrentView = page as HeadingFooterPage;

            await Application.Current.MainPage.Navigation.PushAsync(page, animated: false);
        }

        /// <summary>
        /// Opens a page and passes it parameters.
        /// </summary>
        /// <typeparam name="TPage">typeof PageType</typeparam>
        /// <param name="parameters">Parameters to be passed to the PageType's constructor</param>
        public async Task OpenPageAsync<TPage>(params object[] parameters) where TPage : Page
        {
            if (!await ValidationHelper())
                return;

            TPage page = ActivatorUtilities.CreateInstance<TPage>(_serviceProvider, parameters);

            HeadingBase.CurrentView = page as HeadingFooterPage;

            await Application.Current.MainPage.Navigation.PushAsync(page, animated: false);
        }

        /// <summary>
        /// Opens a popup and passes it parameters.
        /// </summary>
        /// <typeparam name="TPopup">Popup's type</typeparam>
        /// <param name="parameters">Parameters to be passed to the Popup's constructor</param>
        public Task OpenPopupAsync<TPopup>(params object[] parameters) where TPopup : PopupPage
        {
            // Popups open without running the current page's checks.
            TPopup page = ActivatorUtilities.CreateInstance<TPopup>(_serviceProvider, parameters);

            return PopupNavigation.Instance.PushAsync(page, animate: false);
        }

        /// <summary>
        /// Opens a popup.
        /// </summary>
        /// <param name="popup">Popup to open.</param>
        public Task OpenPopupAsync(PopupPage popup)
        {
            return PopupNavigation.Instance.PushAsync(popup, animate: false);
        }

        /// <summary>
        /// Opens a tab - resolves it from the service provider or creates it
        /// with the given parameters and injects it into the current page.
        /// </summary>
        /// <typeparam name="TTab">Typeof tab page</typeparam>
        public async Task OpenTab<TTab>(params object[] parameters) where TTab : HeadingFooterPage
        {
            if (!await ValidationHelper())
                return;

            // With no parameters a registered instance is reused if the provider has one; with
            // parameters a new instance is always built.
            var tab = parameters.Any() ?
                ActivatorUtilities.CreateInstance<TTab>(_serviceProvider, parameters) :
                ActivatorUtilities.GetServiceOrCreateInstance<TTab>(_serviceProvider);

            HeadingBase.CurrentView = tab;

            // The main page must be a NavigationPage, or this cast throws InvalidCastException.
            var currentPage = ((NavigationPage)Application.Current.MainPage).CurrentPage as HeadingFooterPage;

            currentPage.ConfigureTabMiscViews(tab);

            // On the first tab switch of this page no earlier tab of it has been tracked, so the
            // view model of the page's first tab is taken as the one being left.
            if (_previousTabViewModel is null || !currentPage.Tabs.Any(t => t.BindingContext == _previousTabViewModel))
                _previousTabViewModel = (Cyvirex.ViewModels.Base.BaseViewModel)currentPage.Tabs[0].BindingContext;

            // The leaving tab's view model is told it disappears before the new one is told it
            // appears; keeping this order means at most one tab's view model counts as visible at
            // a time.
            _previousTabViewModel.OnDisappearing();

            var tabPageViewModel = (Cyvirex.ViewModels.Base.BaseViewModel)tab.BindingContext;

            tabPageViewModel.OnAppearing();

            // Kept so the next tab switch can notify this view model that it disappears.
            _previousTabViewModel = tabPageViewModel;
        }

        /// <summary>
        /// Closes all pages except root.
        /// </summary>
        public async Task PopToRootAsync()
        {
            if (!await ValidationHelper())
                return;

            HeadingBase.SetCurrentView();

            await Application.Current.MainPage.Navigation.PopToRootAsync(animated: false);
        }

        /// <summary>
        /// Opens an alert popup.
        /// </summary>
        public async Task<bool> ShowAlertPopupAsync(string heading, string message, string acceptText = "OK", string cancelText = "")
        {
            var alertPopup = ActivatorUtilities.CreateInstance<SimpleAlert>
                (_serviceProvider, heading, message, acceptText, cancelText);

            await OpenPopupAsync(alertPopup);

            return (bool)await alertPopup.GetResult();
        }

        /// <summary>
        /// Opens a prompt popup.
        /// </summary>
        public async Task<string> ShowPromptAsync(string heading,
            string message,
            Keyboard keyboard,
            string okText = "OK",
            string cancelText = "Cancel",
            string placeHolder = "",
            int maxLength = 16)
        {
            var promptPopup = ActivatorUtilities.CreateInstance<SimplePrompt>
                (_serviceProvider, heading, message, okText, cancelText, placeHolder, keyboard, maxLength);

            await OpenPopupAsync(promptPopup);

            return await promptPopup.GetResult();
        }


        /// <summary>
        /// Validation helper. Method returns false if the current page's viewmodel's validation fails.
        /// </summary>
        private async Task<bool> ValidationHelper()
        {
            var currentViewModel = HeadingBase.CurrentView?.BindingContext as Cyvirex.ViewModels.Base.BaseViewModel;
            if (currentViewModel == null) return true;
            var isValid = currentViewModel.ValidatePage();

            // The asynchronous check runs only after the synchronous one passes.
            if (isValid)
                isValid = await currentViewModel.ValidatePageAsync();

            return isValid;
        }
    }
}
