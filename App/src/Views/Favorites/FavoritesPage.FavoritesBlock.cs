using Cyvirex.Templates.Contents.ContentBlocks;

namespace Views.Favorites
{
    public partial class FavoritesPage
    {
        // Set in Build; the view model fills and searches it.
        internal ContentBlock _favoritesContentBlock;
    }
}
