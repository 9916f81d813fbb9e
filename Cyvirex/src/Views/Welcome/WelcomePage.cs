/*
 * Shows an onboarding carousel of rounded cards, each with an image, a header and a footer taken
 * from one Welcome item. Below the carousel sit previous and next arrows around an indicator row,
 * then one button that runs the view model's skip command. The constructor puts the header and
 * footer arrays on the view model as it is handed to the base, creates the shared indicator, and
 * then calls Build. The carousel's position is bound to ScrollingImagePos, so the arrow commands
 * and the view model's timer move it by changing that number. Its current item is bound to
 * CurrentWelcomeItem, which decides which arrows show.
 */
#region

using FFImageLoading.Forms;
using Cyvirex.Constants;
using Cyvirex.Models;
using Cyvirex.Templates.Buttons.BaseButtons;
using Cyvirex.Templates.Labels.Icons;
using Cyvirex.Templates.Pages.BasePages;
using Cyvirex.Templates.SVG;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

#endregion Usings

namespace Cyvirex.Views.Welcome
{
    public class WelcomePage : BasePage<WelcomePageViewModel>
    {
        /// <summary>
        /// One instance serves two places: the carousel links to it through its IndicatorView
        /// property, and ButtonIndicatorGrid places it in the middle column. Both must see this
        /// same object.
        /// </summary>
        private readonly IndicatorView _indicatorView;

        /// <summary>
        /// GetViewModel runs as the base constructor argument, so the arrays are already on the
        /// view model when the base receives it.
        /// </summary>
        public WelcomePage(WelcomePageViewModel vm, string[] headerCollection, string[] footerCollection)
            : base(GetViewModel(vm, headerCollection, footerCollection))
        {
            // This must come before Build, because ScrollingImageView and ButtonIndicatorGrid read
            // _indicatorView and would get null otherwise.
            _indicatorView = IndicatorView();
            Build();
        }

        /// <summary>
        /// Gets the bottom stack layout containing the button to skip onboarding.
        /// </summary>
        /// <returns>Returns stack layout as a view for UI</returns>
        private StackLayout BottomButtons() => new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0d }
            .Add(SkipBtn())
            .Width(150d)
            .CenterHorizontal()
            .CenterVertical();

        /// <summary>
        /// Unlike the other bindings here, the Command binding gives no source, so it resolves
        /// against the button's inherited BindingContext. Colours are dynamic resources, so they
        /// follow resource changes at run time.
        /// </summary>
        private BaseButton SkipBtn() => new BaseButton
        {
            Text = "Get started",
        }
            .CenterExpandVertical()
            .Bind(Button.CommandProperty, nameof(ViewModel.SkipBtnTappedCmd))
            .DynamicResources((VisualElement.BackgroundColorProperty, BaseColorResources.PageBackgroundColor),
            (Button.BorderColorProperty, BaseColorResources.LoginPageButtonBorderColor), (Button.TextColorProperty, BaseColorResources.LabelTextColor));

        /// <summary>
        /// Gets the grid containing the button indications carousel and indicators for each welcome point.
        /// </summary>
        /// <returns>Returns grid as a view for UI</returns>
        private Grid ButtonIndicatorGrid() => new Grid
        {
            ColumnDefinitions = Columns.Define(Stars(2), Stars(10), Stars(2)),
            Children =
                {
                    PrevBtnIcon().Column(0),
                    _indicatorView.Column(1),
                    NextBtnIcon().Column(2)
                },
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };

        /// <summary>
        /// Shown only while NextBtnIsVisible is true, which the view model clears on the last item.
        /// A tap increments ScrollingImagePos, and the bound carousel moves one slide forward.
        /// </summary>
        private WelcomeIcon NextBtnIcon() => new WelcomeIcon
        {
            Text = "\uF054",
            WidthRequest = 20,
            HorizontalOptions = LayoutOptions.EndAndExpand,
        }
            .Bind(VisualElement.IsVisibleProperty, nameof(ViewModel.NextBtnIsVisible), source: ViewModel)
            .BindTapGesture(nameof(ViewModel.NextBtnTappedCmd), commandSource: ViewModel);

        /// <summary>
        /// Mirror of NextBtnIcon: hidden on the first item, and a tap decrements ScrollingImagePos
        /// by one.
        /// </summary>
        private WelcomeIcon PrevBtnIcon() => new WelcomeIcon
        {
            Text = "\uF053",
            WidthRequest = 20,
            HorizontalOptions = LayoutOptions.StartAndExpand,
        }
            .Bind(VisualElement.IsVisibleProperty, nameof(ViewModel.PrevBtnIsVisible), source: ViewModel)
            .BindTapGesture(nameof(ViewModel.PrevBtnTappedCmd), commandSource: ViewModel);

        /// <summary>
        /// Gets the data template used to display the image, header and footer, denoting the information to the welcome screen.
        /// </summary>
        /// <returns>Returns stack layout as a view for UI</returns>
        private View DataTemplateBuild() => new StackLayout
        {
            Children =
            {
                new SvgImage
                {
                }
                .Bind(CachedImage.SourceProperty, nameof(Models.Welcome.ImageSource))
                .Top()
                .Size(350),

                new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0, 20, 0, 10),
                    VerticalOptions = LayoutOptions.Start,
                    FontFamily = Application.Current.Resources[BaseFonts.DefaultMedium].ToString(),
                }
                    .DynamicResource(Label.TextColorProperty, BaseColorResources.LabelTextColor)
                    .Bind(nameof(Models.Welcome.HeaderText))
                    .CenterExpand()
                    .FontSize(double.Parse(Application.Current.Resources[BaseFonts.CarouselHeadingFontSize].ToString())),

                new Label()
                {
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(20, 0),
                    VerticalOptions = LayoutOptions.Start,
                    FontFamily = Application.Current.Resources[BaseFonts.DefaultRegular].ToString(),
                    FontSize =  double.Parse(Application.Current.Resources[BaseFonts.CarouselFooterFontSize].ToString())
                }
                    .DynamicResource(Label.TextColorProperty, BaseColorResources.LabelTextColor)
                    .Bind(nameof(Models.Welcome.Footer))
                    .TopExpand()
            }
        }
            .DynamicResource(VisualElement.BackgroundColorProperty, BaseColorResources.ContentBlockFrameBackgroundColor);

        /// <summary>
        /// The method shares its name with the type, so inside this class the bindable properties
        /// must be written as Xamarin.Forms.IndicatorView.* to reach the type. Every call makes a
        /// new instance.
        /// </summary>
        private IndicatorView IndicatorView() => new IndicatorView
        {
            IndicatorsShape = IndicatorShape.Circle
        }.DynamicResources((Xamarin.Forms.IndicatorView.IndicatorColorProperty, BaseColorResources.WelcomeIndicatorColor), (Xamarin.Forms.IndicatorView.SelectedIndicatorColorProperty, BaseColorResources.WelcomeSelectedIndicatorColor));

        /// <summary>
        /// Loop is off, so positions run from 0 to item count minus one. Wrap-around to the start
        /// comes only from the view model's timer setting position 0.
        /// </summary>
        private CarouselView ScrollingImageView() => new CarouselView()
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
            VerticalOptions = LayoutOptions.StartAndExpand,
            IndicatorView = _indicatorView,
            ItemTemplate = new DataTemplate(() =>
            {
                // The grid adds 20 units of side padding so each rounded card stands clear of the
                // screen edges. A new grid per item, because the template factory runs for every
                // realized slide.
                return new Grid
                {
                    Padding = new Thickness(20,0,20,0),
                    Children =
                        {
                            new Frame
                            {
                                // Content comes from DataTemplateBuild. Its bindings name no
                                // source, so they read the Welcome item the carousel sets as each
                                // slide's BindingContext.
                                CornerRadius = 15f,
                                HasShadow = false,
                                Content = DataTemplateBuild()
                            }.DynamicResource(VisualElement.BackgroundColorProperty, BaseColorResources.ContentBlockFrameBackgroundColor),
                        }
                };
            }),
            IsBounceEnabled = true,
            IsScrollAnimated = true,
            Loop = false,
        }
            .Bind(ItemsView.ItemsSourceProperty, nameof(ViewModel.ListOfItems), source: ViewModel)
            .Bind(CarouselView.CurrentItemProperty, nameof(ViewModel.CurrentWelcomeItem), source: ViewModel)
            .Bind(CarouselView.PositionProperty, nameof(ViewModel.ScrollingImagePos), source: ViewModel);

        /// <summary>
        /// It is static because it is evaluated as the base constructor argument, before this
        /// instance exists. It changes the given object and returns that same object, not a copy.
        /// </summary>
        private static WelcomePageViewModel GetViewModel(WelcomePageViewModel vm,string[] headerCollection, string[] footerCollection)
        {
            vm.HeaderCollection = headerCollection;
            vm.FooterCollection = footerCollection;
            return vm;
        }

        /// <summary>
        /// Replaces the page Content on each call. Each FlexBasis is relative, so in a column
        /// layout the carousel gets 80% of the main axis and the arrow row and skip button get 10%
        /// each. The ScrollView lets the column scroll when the content does not fit.
        /// </summary>
        public void Build()
        {
            Content = new ScrollView
            {
                Content = new FlexLayout
                {
                    Direction = FlexDirection.Column,
                    AlignItems = FlexAlignItems.Center,
                    JustifyContent = FlexJustify.SpaceAround,
                    Children =
                        {
                            ScrollingImageView().Basis(new FlexBasis(0.8f,true)),
                            ButtonIndicatorGrid().Basis(new FlexBasis(0.1f,true)),
                            BottomButtons().Basis(new FlexBasis(0.1f,true)),
                        },
                }
            };
        }
    }
}
