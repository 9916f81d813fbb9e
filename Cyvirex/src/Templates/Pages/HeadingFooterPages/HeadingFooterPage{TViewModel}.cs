/*
 * Generic page that ties a HeadingFooterPage to a view model of type TViewModel. The constructor
 * makes the model the binding context, initialises it and then builds the page. Appearing,
 * disappearing and page validation are forwarded to the model.
 */
using Cyvirex.Extensions;
using Cyvirex.Helpers;
using Cyvirex.Templates.Buttons.PopupButtons;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Popups;
using Cyvirex.ViewModels.Base;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Pages.HeadingFooterPages
{
    public abstract class HeadingFooterPage<TViewModel> : HeadingFooterPage where TViewModel : BaseViewModel
    {
        public HeadingFooterPage(in TViewModel viewModel)
        {
            // The model is set and Init runs before Build, so content built there can bind to an
            // initialised model.
            this.BindingContext = this.ViewModel = viewModel;
            viewModel.Init();
            Build();
        }

        protected override void OnAppearing()
        {
            this.ViewModel.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            this.ViewModel.OnDisappearing();
        }

        protected override bool ValidatePage()
        {
            return this.ViewModel.ValidatePage();
        }

        protected override System.Threading.Tasks.Task<bool> ValidatePageAsync()
        {
            return this.ViewModel.ValidatePageAsync();
        }

        protected TViewModel ViewModel { get; }
    }
}
