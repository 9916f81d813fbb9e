/*
 * Builds the app's root page after the dependency container has created every service it takes.
 * The constructor runs once, since App is registered as a singleton. It passes the shared services
 * to CyvirexApp, then starts the app's own data, config, resources and theme in that order. It
 * applies the saved status-bar settings and sets up the currency and number-system unit codes and
 * the localized strings. Last, it puts the five footer tabs into one page and makes that page
 * MainPage.
 */
using System;
using Cyvirex.App;
using Cyvirex.DependencyInjection;
using Cyvirex.Enums;
using Cyvirex.Extensions;
using Cyvirex.Interfaces;
using Cyvirex.Platforms.Common.Services.NotificationServices;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.BaseInitializeDataServices;
using Cyvirex.Services.BaseResourceServices;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.GraphicsServices;
using Cyvirex.Services.LogServices;
using Cyvirex.Services.NavigationServices;
using Cyvirex.Services.PerformanceServices;
using Cyvirex.Services.TrackingServices;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Cyvirex.Views.About;
using Helpers.CustomUnits.CurrencyUnits;
using Helpers.CustomUnits.NumberSystemUnits;
using Services.AppConfigServices;
using Services.AppInitializeDataServices;
using Services.AppResourceServices;
using Services.AppThemeServices;
using Views.ArithmeticCalculator;
using Views.Favorites;
using Views.Menu;
using Views.Settings;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;

namespace Apps
{
    public class App : CyvirexApp
    {
        /// <summary>
        /// The container supplies every argument. The first thirteen go to the base class, and
        /// baseConfigService and navigationService are also used again below.
        /// </summary>
        public App(BaseConfigService baseConfigService,
                   BaseInitializeDataService baseInitializeDataService,
                   BaseResourceService baseResourceService,
                   IConnectivity connectivity,
                   CrashService crashService,
                   GraphicsService graphicsService,
                   LogService logService,
                   NavigationService navigationService,
                   NotificationService notificationService,
                   PerformanceService performanceService,
                   IDeviceDisplay deviceDisplay,
                   TrackingService trackingService,
                   IVersionTracking versionTracking,
                   AppInitializeDataService appInitializeDataService,
                   AppConfigService appConfigService,
                   AppResourceService appResourceService,
                   AppThemeService appThemeService,
                   IServiceProvider serviceProvider)
            : base(baseConfigService, baseInitializeDataService, baseResourceService, connectivity, crashService,
                graphicsService, logService, navigationService, notificationService, performanceService,
                deviceDisplay, trackingService, versionTracking)
        {
            // The app tables and settings come first: the resources and theme read them.
            appInitializeDataService.Init();
            appConfigService.Init();
            appResourceService.Init();
            // The theme sets the colour resources keyed by AppColorResources, so the pages built
            // below can resolve them.
            appThemeService.Init();

            // The stored status-bar choices apply from launch, as the settings pages apply them.
            Startup.GetService<IStatusBarVisibility>().SetStatusBarVisibility(baseConfigService.ShowStatusBar);
            // The stored ThemeMode value is cast to the enum that the status-bar style service
            // takes.
            Startup.GetService<IStatusBarStyle>().SetStatusBarColor((ThemeMode)baseConfigService.ThemeMode);

            // The unit code tables are set up before the tab pages below are created.
            CurrencyUnit.InitCurrencyConverterSpecificCodes();
            NumberSystem.InitNumericalSystemSpecificCodes();

            // The class App hides the namespace App.Resx here.
            InitLocalization(global::App.Resx.AppResources.ResourceManager);

            // The package name in the Android manifest, which is also the store id.
            AndroidAppId = "com.example.calctic";

            // The container shows the selected tab's content above the footer tabs.
            var container = new HeadingFooterPage()
                .SetupTabs(navigationService, serviceProvider)
                .AddTab<ArithmeticCalculatorPage>("Calculator", "\uf1ec")
                .AddTab<MenuPage>("Menu", "\uf00a")
                .AddTab<FavoritesPage>("Favorites", "\uf005")
                .AddTab<SettingsPage>("Settings", "\uf013")
                .AddTab<AboutPage>("About", "\uf05a");

            // Sets the container's extra views for the first tab added, the calculator.
            container.ConfigureTabMiscViews(container.Tabs[0]);

            // Wrapping the tab container in a NavigationPage gives pages pushed from the tabs a
            // back stack above it.
            MainPage = new NavigationPage(container);
        }
    }
}
