/*
 * Starts the Android app: shows the splash screen, runs the base and library setup, then builds
 * the dependency container from shared and Android-specific registrations and loads the resolved
 * `Apps.App` as the UI.
 */
using Apps;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.SplashScreen;
using Microsoft.Extensions.DependencyInjection;
using Cyvirex.DependencyInjection;
using Cyvirex.Platforms.Android;
using Implementations;
using Interfaces;

namespace App.Droid
{
    /// <summary>
    /// The listed configuration changes are handled in place, so rotating or resizing does not
    /// recreate the activity.
    /// </summary>
    [Activity(Label = "Calctic", Icon = "@mipmap/icon", RoundIcon = "@mipmap/icon_round", Theme = "@style/LaunchTheme", MainLauncher = true, NoHistory = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize, ScreenOrientation = ScreenOrientation.FullUser)]
    public class MainActivity : CyvirexAndroidApp
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Installed before `base.OnCreate` so the splash screen replaces the launch theme.
            SplashScreen.InstallSplashScreen(this);

            base.OnCreate(savedInstanceState);
            InitNugetLibraries(savedInstanceState);

            // `GetRequiredService` throws if `Apps.App` was never registered.
            LoadApplication(Startup.Init(new DI.AppSpecificDIContainer(),
                                         RequiredPlatformSpecificServices,
                                         AppPlatformSpecificServices)
                            .GetRequiredService<Apps.App>());
        }

        /// <summary>
        /// Adds the Android calendar implementation as a singleton.
        /// </summary>
        private void AppPlatformSpecificServices(IServiceCollection services)
        {
            services.AddSingleton<IAddEventToCalendar, AddEventToCalendarAndroid>();
        }
    }
}
