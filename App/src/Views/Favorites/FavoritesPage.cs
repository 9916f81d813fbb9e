/*
 * Builds the favorites screen: a search bar wired to the view model's query, clear and search
 * commands, then a content block titled "Favorites" that is stored in _favoritesContentBlock. The
 * constructor only sets header state. The layout is created in Build, which picks
 * platform-dependent spacing and, on Android, wraps the search bar in a transparent rounded Frame
 * before placing it first in the stack.
 */
using Constants;
using LiveSharp;
using Cyvirex.Renderers;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Views.Favorites
{
    public partial class FavoritesPage : HeadingFooterPage<FavoritesPageViewModel>
    {
        public FavoritesPage(FavoritesPageViewModel viewModel) : base(ref viewModel)
        {
            BackIconVisible = false;
            PageTitle = "Favorites";
        }
      

        public override void Build()
        {
            // Horizontal margin for the first stack child: 15 on Android and 6 on every other
            // platform. It is applied to both sides at the end of Build.
            int margin = Device.RuntimePlatform == "Android" ? 15 : 6;
            // Each binding names ViewModel as its source explicitly, so none depend on the page's
            // BindingContext. The colors are dynamic resources, so they update when those resource
            // values change.
            var searchbar = new BorderlessSearchBar
            {
                Placeholder = "Search for calculator or converter"
            }
            .Bind(BorderlessSearchBar.ClearCmdProperty, nameof(ViewModel.ClearSearchCmd), source: ViewModel)
            .Bind(SearchBar.TextProperty, nameof(ViewModel.SearchQuery), source: ViewModel)
            .Bind(SearchBar.SearchCommandProperty, nameof(ViewModel.SearchItemCmd), source: ViewModel)
            .DynamicResources((BorderlessSearchBar.BackgroundColorProperty ,AppColorResources.SearchBarBackgroundColor),
                    (SearchBar.CancelButtonColorProperty, AppColorResources.SearchBarCancelButtonColor),
                    (SearchBar.PlaceholderColorProperty, AppColorResources.SearchBarPlaceholderColor),
                    (BorderlessSearchBar.SearchBarIconColorProperty, AppColorResources.SearchBarPlaceholderColor),
                    (SearchBar.TextColorProperty, AppColorResources.SearchBarTextColor));

            // IOS persist the SearchBarBackgroundColor
            // In Android setting the background color to Transparent doesn't seem to work. Wrapping it around a Frame does the trick
           
            ContentStack inContent = new ContentStack
            {
                Children =
                {
                    Device.RuntimePlatform == "Android" ? new Frame
                    { 
                        BackgroundColor = Color.Transparent,
                        CornerRadius = 10,
                        HasShadow = false,
                        Padding = 0,
                        Content = searchbar
                    } : (View)searchbar,
                    new ContentBlock("Favorites").Assign(out _favoritesContentBlock)
                }
            };
            
            // The margin call after this casts InnerContent back to ContentStack, so it must run
            // after this assignment. Children[0] is the Frame on Android and the bare search bar
            // elsewhere. For example, on Android it gets 15 on the left, 15 on the right and 15 on
            // the bottom.
            InnerContent = inContent;

            ((ContentStack)InnerContent).Children[0].Margins(margin,0,margin,15);

        }
    }
}
