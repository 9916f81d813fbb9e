// Stands in for the Android parts of Xamarin.Essentials (Platform), Rg.Plugins.Popup (Popup.Init)
// and FFImageLoading (CachedImageRenderer's set-up calls).
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;

        public static Activity CurrentActivity { get; private set; }

        public static Context AppContext => global::Android.App.Application.Context;

        // The stand-in phone grants no runtime permission by dialog, so no request waits on a result.
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        // The phone draws the open popups from PopupNavigation's stack; there is nothing to attach.
        public static void Init(Context context)
        {
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        // The phone prints images by their source and loads none, so no handler is set up.
        public static void Init(bool? enableFastRenderer)
        {
        }

        public static void InitImageViewHandler()
        {
        }
    }
}
