/*
 * Registers the app's services, pages, view models and Xamarin.Essentials implementations on a
 * Microsoft.Extensions.DependencyInjection service collection in one fluent chain. The two typed
 * HTTP clients come first, through a private helper that points each client at the Azure Functions
 * endpoint and asks for JSON. Most entries are singletons, so one instance is shared for the
 * provider's lifetime. Several page view models and the alert and prompt view models are
 * transient, so each resolution gets a fresh instance.
 */
using Microsoft.Extensions.DependencyInjection;
using Cyvirex.Platforms.Common.Services.NotificationServices;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Services.BaseInitializeDataServices;
using Cyvirex.Services.BaseResourceServices;
using Cyvirex.Services.BaseThemeServices;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.EntryValidationServices;
using Cyvirex.Services.GraphicsServices;
using Cyvirex.Services.HttpServices;
using Cyvirex.Services.InAppPurchaseServices;
using Cyvirex.Services.LanguageServices;
using Cyvirex.Services.LogServices;
using Cyvirex.Services.NavigationServices;
using Cyvirex.Services.NotificationActionTapServices;
using Cyvirex.Services.NotificationServices;
using Cyvirex.Services.PerformanceServices;
using Cyvirex.Services.TrackingServices;
using Xamarin.Forms;
using Cyvirex.Constants;
using System.Net.Http.Headers;
using Cyvirex.Views.About;
using Cyvirex.Views.About.Details;
using Cyvirex.Views.About.FB;
using Cyvirex.Views.About.Privacy;
using Cyvirex.Views.About.Terms;
using Cyvirex.Views.Settings.Appearance;
using Cyvirex.Views.Welcome;
using Xamarin.Essentials.Implementation;
using Xamarin.Essentials.Interfaces;
using Cyvirex.Templates.Alerts.SimpleAlerts;
using Cyvirex.Templates.Alerts.SimplePrompts;
using Cyvirex.Views.Settings.HapticFeedback;

namespace Cyvirex.DependencyInjection
{
    public static class DependencyInjectionContainer
    {
        /// <summary>
        /// Extension method that returns the same collection, so a host can keep chaining
        /// registrations after calling it.
        /// </summary>
        public static IServiceCollection ConfigureRequiredServices(this IServiceCollection services)
        {
            return services                
                //Http Services
                .AddCyvirexAzureEndpointTo<HttpService>()
                .AddCyvirexAzureEndpointTo<InAppPurchaseService>()

                //Pages
                .AddSingleton<AboutPage>()

                //Page View Models 
                .AddSingleton<AboutPageViewModel>()
                .AddTransient<AppearancePageViewModel>()
                .AddSingleton<IAppInfo, AppInfoImplementation>()

                //Services
                .AddSingleton<BaseConfigService>()
                .AddSingleton<BaseInitializeDataService>()
                .AddSingleton<BaseResourceService>()
                .AddSingleton<BaseThemeService>()
                .AddSingleton<IConnectivity, ConnectivityImplementation>()
                .AddSingleton<CrashService>()
                .AddSingleton<IDeviceDisplay, DeviceDisplayImplementation>()
                .AddSingleton<Database0Service>()
                .AddSingleton<Database1Service>()
                .AddSingleton<Database2Service>()
                .AddSingleton<EntryValidationService>()
                .AddSingleton<IFilePicker, FilePickerImplementation>()
                .AddSingleton<GraphicsService>()
                .AddTransient<HapticFeedbackPageViewModel>()
                .AddSingleton<IMainThread, MainThreadImplementation>()
                .AddSingleton<INotificationActionTapped,NotificationActionTapped100>()
                .AddSingleton<INotificationActionTapped,NotificationActionTapped101>()
                .AddSingleton<LanguageService>()
                .AddSingleton<LogService>()
                .AddSingleton<MessagingCenter>()
                .AddSingleton<NavigationService>()
                .AddSingleton<NotificationService>()
                .AddSingleton<PerformanceService>()
                .AddSingleton<IPreferences, PreferencesImplementation>()
                .AddSingleton<IShare, ShareImplementation>()
                .AddSingleton<TrackingService>()
                .AddSingleton<IVersionTracking, VersionTrackingImplementation>()
                .AddTransient<DetailsPageViewModel>()
                .AddTransient<FBPageViewModel>()
                .AddTransient<PrivacyPageViewModel>()
                .AddTransient<SimpleAlertViewModel>()
                .AddTransient<SimplePromptViewModel>()
                .AddTransient<TermsPageViewModel>()
                .AddTransient<WelcomePageViewModel>()
                ;
        }

        /// <summary>
        /// Private helper. AddHttpClient&lt;TService&gt; registers TService as a transient typed
        /// client whose HttpClient comes from IHttpClientFactory and is configured by the delegate
        /// below.
        /// </summary>
        static IServiceCollection AddCyvirexAzureEndpointTo<TService>(this IServiceCollection services) where TService : class
        {
            services.AddHttpClient<TService>(client =>
            {
                // Relative request URIs used by the service resolve against this base address.
                client.BaseAddress = Azure.AzureFunctionsEndpointUrl;
                // Added to the default headers of each client the factory creates for TService, so
                // every request asks for JSON unless it overrides Accept.
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            });
            // Returns the IServiceCollection rather than the IHttpClientBuilder, so the caller's
            // chain stays on the collection.
            return services;
        }

    }
}
