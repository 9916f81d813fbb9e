/*
 * Android activity base that starts the cross-platform UI stack and its plugins, registers Android
 * implementations of shared service interfaces in a dependency container, creates two
 * local-notification channels and relays permission results. The two protected setup methods are
 * not called within this class, so whoever calls them decides when they run; InitNugetLibraries
 * needs the activity's saved state bundle.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Cyvirex.Android.Implementations;
using Cyvirex.Interfaces;
using Cyvirex.Services.NotificationServices;
using AndroidX.Biometric;
using Microsoft.Extensions.DependencyInjection;
using Plugin.LocalNotification;
using Plugin.LocalNotification.AndroidOption;
using Plugin.LocalNotification.Platforms;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using FFImageLoading.Forms.Platform;
using Android.Content;
using SkiaSharp.Views.Forms;
using Android.Runtime;
using Xamarin.Forms;

namespace Cyvirex.Platforms.Android 
{
    public class CyvirexAndroidApp : FormsAppCompatActivity
    {
        protected void InitNugetLibraries(Bundle savedInstanceState)
        {
            // Forms and Essentials are initialized before the popup and image plugins, which
            // attach to this activity.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Rg.Plugins.Popup.Popup.Init(this);
            CachedImageRenderer.Init(true);
            CachedImageRenderer.InitImageViewHandler();
            // Channels are created last, after all plugins are initialized.
            InitNotificationChannels();
        }

        protected void RequiredPlatformSpecificServices(IServiceCollection services)
        {
            services.AddSingleton<IStatusBarStyle, StatusBarStyleDroid>();
            services.AddSingleton<IStatusBarVisibility, StatusBarVisibilityDroid>();
            services.AddSingleton<ISoundMethod, SoundMethodDroid>();
            services.AddSingleton<IRequestNotificationPermission, RequestNotificationPermission>();
            services.AddSingleton<IPhoneService, PhoneServiceDroid>();
            // The factory hands the container the plugin's shared notification center, so
            // resolving it and using LocalNotificationCenter.Current reach one object.
            services.AddSingleton(_ => LocalNotificationCenter.Current);
            services.AddSingleton<IInAppPurchase, InAppPurchaseAndroid>();
            services.AddSingleton<IHapticFeedback, HapticFeedbackAndroid>();
            services.AddSingleton<IBiometricAuth, BiometricAuthAndroid>();
        }
       
        /// <summary>
        /// On Android 8 and later a notification must name a channel id, here channel_01 or
        /// channel_02; recreating an existing id only updates its name and description.
        /// </summary>
        void InitNotificationChannels()
        {
            var channel1 = new NotificationChannelRequest
            {
                Id = "channel_01",
                Name = "Channel1",
                Description = "Channel1"
            };

            var channel2 = new NotificationChannelRequest()
            {
                Id = "channel_02",
                Name = "Channel2",
                Description = "Channel2"
            };

            LocalNotificationCenter.CreateNotificationChannel(channel1);
            LocalNotificationCenter.CreateNotificationChannel(channel2);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Essentials gets the result first so its pending permission requests complete; the
            // base call then keeps the activity's own handling.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
