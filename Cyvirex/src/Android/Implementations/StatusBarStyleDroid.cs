/*
 * Colors Android's status and navigation bars to match the app theme. SetStatusBarColor(ThemeMode)
 * resolves Automatic from the activity's night-mode configuration; otherwise LightMode means
 * light. ChangeTheme then paints both bars light grey or black and, on API 23 and later, uses dark
 * bar icons on the light color. The Color overload paints only the status bar with the given color
 * and lets the caller choose the icon style for both bars.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Cyvirex.Enums;
using Cyvirex.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;
using Platform = Xamarin.Essentials.Platform;

namespace Cyvirex.Android.Implementations
{
    public class StatusBarStyleDroid : IStatusBarStyle
    {
        void ChangeTheme(bool isLightMode, Activity activity)
        {
            // Bar colors take effect only when the window draws the system bar backgrounds and the
            // status bar is not translucent, so both flags are set before the colors.
            activity.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            activity.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            activity.Window.SetStatusBarColor(isLightMode ? global::Android.Graphics.Color.ParseColor("#E6E6E6") : global::Android.Graphics.Color.Black);
            activity.Window.SetNavigationBarColor(isLightMode ? global::Android.Graphics.Color.ParseColor("#E6E6E6") : global::Android.Graphics.Color.Black);
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                AndroidX.Core.View.WindowCompat.GetInsetsController(activity.Window, activity.Window.DecorView).AppearanceLightStatusBars = isLightMode; //Light Mode
                AndroidX.Core.View.WindowCompat.GetInsetsController(activity.Window, activity.Window.DecorView).AppearanceLightNavigationBars = isLightMode; //Light Mode
            }
        }

        public void SetStatusBarColor(ThemeMode theme)
        {

            var activity = Platform.CurrentActivity;
            if (theme == ThemeMode.Automatic)
            {
                var nightModeFlags = activity.Resources.Configuration.UiMode;
                // UiMode combines the night bits with the device-type bits, so only a normal-type
                // device matches a case. Other types, such as television or car, or an undefined
                // night mode, leave the bars unchanged.
                switch (nightModeFlags)
                {
                    case UiMode.NightNo | UiMode.TypeNormal:
                        ChangeTheme(true, activity);
                        break;
                    case UiMode.NightYes | UiMode.TypeNormal:
                        ChangeTheme(false, activity);
                        break;
                }
            }
            else
                ChangeTheme(theme == ThemeMode.LightMode, activity);
        }

        public void SetStatusBarColor(Color statusBarBackgroundColor, bool isLightModeText)
        {
            Window window = Platform.CurrentActivity.Window;

            window?.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            window?.ClearFlags(WindowManagerFlags.TranslucentStatus);
            window?.SetStatusBarColor(statusBarBackgroundColor.ToAndroid());

            if ((int)Build.VERSION.SdkInt >= 23)
            {
                AndroidX.Core.View.WindowCompat.GetInsetsController(window, window.DecorView).AppearanceLightStatusBars = isLightModeText;
                AndroidX.Core.View.WindowCompat.GetInsetsController(window, window.DecorView).AppearanceLightNavigationBars = isLightModeText;
            }
        }
    }
}
