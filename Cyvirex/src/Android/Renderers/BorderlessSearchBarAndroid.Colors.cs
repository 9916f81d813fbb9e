using Android.Widget;
using Cyvirex.Renderers;
using Xamarin.Forms.Platform.Android;

namespace Cyvirex.Android.Renderers
{
    public partial class BorderlessSearchBarAndroid
    {
        /// <summary>
        /// The search bar's own BackgroundColor (it hides VisualElement's) becomes the field's
        /// background, and SearchBarIconColor tints the search and close icons.
        /// </summary>
        private void ManipulateBorderlessSearchBarColors(BorderlessSearchBar searchBar)
        {
            if (searchBar == null || Control == null)
                return;

            Control.SetBackgroundColor(searchBar.BackgroundColor.ToAndroid());

            foreach (var iconId in new[] { "android:id/search_mag_icon", "android:id/search_close_btn" })
                (Control.FindViewById(Resources.GetIdentifier(iconId, null, null)) as ImageView)?.SetColorFilter(searchBar.SearchBarIconColor.ToAndroid());
        }
    }
}
