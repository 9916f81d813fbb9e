using Constants;
using Xamarin.Forms;

namespace Extensions
{
    public static class FavoriteExtensions
    {
        /// <summary>
        /// The favourite star's colour: orange while the page is a favourite, grey otherwise.
        /// </summary>
        public static Color ToFavoriteColor(this bool isFavorite) =>
            isFavorite ? (Color)Application.Current.Resources[AppColorResources.AdaptiveOrange] : Color.Gray;
    }
}
