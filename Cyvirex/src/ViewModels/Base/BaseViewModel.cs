/*
 * Shared base for view models: resolves the crash and navigation services from Startup once per
 * instance, exposes a change-notifying IsBusy flag, and offers empty virtual hooks for appearance,
 * validation and initialisation that subclasses override. Both validation methods pass by default,
 * synchronously and asynchronously.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Cyvirex.Constants;
using Cyvirex.DependencyInjection;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.NavigationServices;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;


namespace Cyvirex.ViewModels.Base
{
    public class BaseViewModel : ObservableObject
    {
        bool isBusy;

        #region Services
        protected CrashService CrashService { get; }
        protected NavigationService NavigationService { get; }
        #endregion


        #region Properties

        /// <summary>
        /// Convenience property so that xaml files can use a single viewmodel
        /// </summary>
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                if (isBusy == value)
                    return;

                isBusy = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Constructor
        public BaseViewModel()
        {
            // The ! only suppresses the nullable warning; it adds no runtime check that the
            // service was found.
            CrashService = Startup.GetService<CrashService>()!;

            NavigationService = Startup.GetService<NavigationService>()!;

        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Empty, so overrides need not call base.
        /// </summary>
        public virtual void OnAppearing()
        {
            
        }

        public virtual void OnDisappearing()
        {

        }
        #endregion



        public virtual bool ValidatePage()
        {
            // Pages without rules always pass.
            return true;
        }
        public virtual Task<bool> ValidatePageAsync()
        {
            return Task.FromResult(true);
        }

        public virtual void Init()
        {

        }

    }
}
