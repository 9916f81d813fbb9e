/*
 * Builds the age calculator screen in code with Xamarin.Forms and CommunityToolkit markup. The
 * constructor sets up the heading: title, hidden footer and two icons wired to view-model
 * commands. Build stacks three content blocks in a vertical flex layout: the date inputs, the
 * calculated age with its unit breakdown, and the time to the next birthday. Every shown value
 * comes from a binding on the view model, so the page keeps no state of its own. Small helper
 * methods create labels and separators, and their callers place them into grid rows and columns.
 */
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Grids.ArrowGrids;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;
using Cyvirex.Templates.Misc;
using Cyvirex.Templates.Pages.BasePages;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Markup;
using static Constants.AppColorResources;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;
using Cyvirex.Renderers;
using Color = Xamarin.Forms.Color;
using Cyvirex.Templates.Icons;

namespace Views.Menu.Age
{
    public class AgePage : HeadingFooterPage<AgePageViewModel>
    {
        /// <summary>
        /// The view model is passed by reference to the base constructor, and the heading icons
        /// bind directly to the viewModel parameter. The first icon's tap is bound to
        /// AddToCalendarCmd, with DateOfBirth named as a second path on the same view model. The
        /// star icon takes its color from FavoriteBtnTextColor, so it can change when the favorite
        /// state changes, and it passes null in that position instead.
        /// </summary>
        public AgePage(AgePageViewModel viewModel) : base(ref viewModel)
        {
            IsFooterVisible = false;
            PageTitle = "Age";
            NavigationBarRightIcons = new List<PageHeadingIcon>()
            {
                new PageHeadingIcon("\uF271", true)
                    .BindTapGesture(nameof(viewModel.AddToCalendarCmd), viewModel, nameof(viewModel.DateOfBirth), viewModel),

               new PageHeadingIcon(Fonts.FontAwesomeSolid.Star, true)
                    .Bind(PageHeadingIcon.IconColorProperty, nameof(viewModel.FavoriteBtnTextColor), source: viewModel)
                    .BindTapGesture(nameof(viewModel.ManipulateFavoriteCmd), viewModel, null),
            };
        }

        public override void Build()
        {
            // Column direction with SpaceEvenly spreads the blocks vertically with equal gaps
            // between them, and the horizontal padding of 40 insets them from the page edges.
            FlexLayout contentFlexLayout = new FlexLayout
            {
                Direction = FlexDirection.Column,
                Padding = new Thickness(40, 0),
                JustifyContent = FlexJustify.SpaceEvenly
            };
            // The order of these Add calls is the top-to-bottom order on screen.
            contentFlexLayout.Children.Add(InputDatesBlock());
            contentFlexLayout.Children.Add(CalculatedAgeBlock());
            contentFlexLayout.Children.Add(NextBirthdayBlock());
            InnerContent = contentFlexLayout;
        }
        ContentBlock CalculatedAgeBlock()
        {
            // The first child is the orange header with the summary pairs, and the second is a
            // breakdown grid of six fixed rows, 40 units each, numbered 0 to 5. Each row gets a
            // caption, a bound value and a separator, except row 5 (seconds), which has no
            // separator because it is the last. Binding paths here are plain strings rather than
            // nameof, so renaming a view-model property breaks them silently.
            return new ContentBlock
            {
                CustomFrame = new List<View>
                {
                    new CustomFrame
                    {
                        // Only the top corners are rounded, so the header's bottom edge stays
                        // square where the breakdown grid follows.
                        CornerRadius = new CornerRadius(10,10,0,0),
                        HasShadow = false,
                        Content = new Grid
                        {
                            ColumnDefinitions = Columns.Define(Star, Star, Star),
                            RowDefinitions = Rows.Define(Auto, Auto),
                            Children =
                            {
                                new ContentBlockHeaderLabel{Text="Calculated Age", TextColor = Color.White}
                                    .Column(0).ColumnSpan(3).Row(0),

                                AgeSummaryStackLayout("CurrentAgeYears", "Year")
                                    .Column(0).ColumnSpan(2).Row(1).Start().Margin(15,0),

                                AgeSummaryStackLayout("ExtraMonths", "Month").Column(1).Row(1),

                                AgeSummaryStackLayout("ExtraDays", "Day").Column(2).Row(1),
                            }
                        }
                    }.DynamicResource(VisualElement.BackgroundColorProperty,AdaptiveOrange)
                    .Paddings(0,0,0,10),

                    new Grid
                    {
                        ColumnDefinitions = Columns.Define(Star, Star),
                        RowDefinitions = Rows.Define(40,40,40,40,40,40,Auto),
                        Children =
                        {
                            CalendricalBreakdownLabel("Total Months",0),
                            CalendricalSeparator(0),
                            CalendricalValueBreakdownLabel("MonthsBreakdown",0),
                            CalendricalBreakdownLabel("Total Weeks",1),
                            CalendricalSeparator(1),
                            CalendricalValueBreakdownLabel("WeeksBreakdown",1),
                            CalendricalBreakdownLabel("Total Days",2),
                            CalendricalSeparator(2),
                            CalendricalValueBreakdownLabel("DaysBreakdown",2),
                            CalendricalBreakdownLabel("Total Hours",3),
                            CalendricalSeparator(3),
                            CalendricalValueBreakdownLabel("HoursBreakdown",3),
                            CalendricalBreakdownLabel("Total Minutes",4),
                            CalendricalSeparator(4),
                            CalendricalValueBreakdownLabel("MinutesBreakdown",4),
                            CalendricalBreakdownLabel("Total Seconds",5),
                            CalendricalValueBreakdownLabel("SecondsBreakdown",5),
                            new ContentBlockEndSpacer(),
                        }
                    }.Margin(15,0)
                }
            }.Padding(-20,0);
        }

        /// <summary>
        /// Both labels bind to the same path. The first shows the value itself at size 30. The
        /// second passes that value and the calendrical word, such as "Year", to
        /// CalendricalSingularOrPluralConverter and shows its result at size 12.
        /// </summary>
        StackLayout AgeSummaryStackLayout(string ageSummaryBindingPath, string calendrical, bool isDynamicColor = false)
        {
            AdaptiveLabel durationValueAdaptiveLabel = new AdaptiveLabel { TextColor = Color.White }
            .Bind(Label.TextProperty, ageSummaryBindingPath, source: ViewModel).Center().FontSize(30);

            AdaptiveLabel durationTextAdaptiveLabel = new AdaptiveLabel { TextColor = Color.White }.Center().FontSize(12)
            .Bind(AdaptiveLabel.TextProperty, ageSummaryBindingPath, converter: new Converters.CalendricalSingularOrPluralConverter(), converterParameter: calendrical, source: ViewModel);

            // The initializers set white text to suit the orange header frame. Passing true
            // switches both labels to the AdaptiveLabelColor resource instead, as
            // NextBirthdayBlock does where no orange frame is behind them.
            if (isDynamicColor)
            {
                durationValueAdaptiveLabel.DynamicResource(Label.TextColorProperty, AdaptiveLabelColor);
                durationTextAdaptiveLabel.DynamicResource(Label.TextColorProperty, AdaptiveLabelColor);
            }

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    durationValueAdaptiveLabel,
                    durationTextAdaptiveLabel,
                }
            }.Center();
        }

        /// <summary>
        /// The caption spans both columns and is vertically centered in its row. The value from
        /// CalendricalValueBreakdownLabel sits in column 1 of the same row, so the two share the
        /// right half of the row.
        /// </summary>
        AdaptiveLabel CalendricalBreakdownLabel(string calendrical,int row)
            => new AdaptiveLabel
            {
                FontFamily = Constants.AppFonts.DefaultRegular,
                Text = calendrical
            }.Column(0).ColumnSpan(2).Row(row).CenterVertical().DynamicResource(Label.TextColorProperty,AdaptiveLabelColor);

        /// <summary>
        /// A misspelled binding path is not caught at compile time, because the path is passed in
        /// as a string by the caller.
        /// </summary>
        AdaptiveLabel CalendricalValueBreakdownLabel(string calendricalValueBindingPath, int row)
            => new AdaptiveLabel
            {
                FontFamily = Constants.AppFonts.DefaultRegular,
            }.Bind(AdaptiveLabel.TextProperty, calendricalValueBindingPath, source: ViewModel).Column(1).Row(row).CenterVertical().DynamicResource(Label.TextColorProperty, AdaptiveLabelColor);

        /// <summary>
        /// This is a 0.5-high line aligned to the bottom of its row across both columns, drawing a
        /// rule under that row's caption and value.
        /// </summary>
        ContentBlockLine CalendricalSeparator(int row)
            => new ContentBlockLine().Column(0).ColumnSpan(2).Row(row).Bottom().Height(0.5).Margins(0, 0, 0, 0);

        /// <summary>
        /// TapCommandParam tells OpenCalendarCmd which date to open: 1 for the date of birth and 0
        /// for the current date. Changing these values changes which date the picker edits.
        /// </summary>
        ContentBlock InputDatesBlock()
        {
            // Both ArrowGrids use the same OpenCalendarCmd and tell the dates apart only through
            // TapCommandParam. Each shows its date through FormattedDateConverter, from
            // DateOfBirth and CurrentDate respectively. Top() pins the block to the top of its
            // slot in the flex layout.
            return new ContentBlock("Input dates to calculate")
            {
                CustomFrame = new List<View>
                {
                    new Spacer(),
                    new ArrowGrid
                    {
                        IconText = "\uF1FD",
                        LabelText = "Date of Birth",
                        TapCommandParam = 1,
                        Padding=0,
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenCalendarCmd), source: ViewModel)
                    .Bind(BaseGrid.ValueTextProperty, nameof(ViewModel.DateOfBirth), converter: new Converters.FormattedDateConverter(),source: ViewModel)
                    .DynamicResource(BaseGrid.IconBackgroundColorProperty, AdaptiveOrange)
                    .Padding(15, 0),

                    new ArrowGrid
                    {
                        IconText = "\uE0D6",
                        LabelText = "Current Date",
                        TapCommandParam = 0,
                        Padding=0,
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenCalendarCmd), source: ViewModel)
                    .Bind(BaseGrid.ValueTextProperty, nameof(ViewModel.CurrentDate), converter: new Converters.FormattedDateConverter(),source:ViewModel)
                    .DynamicResource(BaseGrid.IconBackgroundColorProperty, AdaptiveOrange)
                    .Padding(15, 0),
                    new ContentBlockEndSpacer(),
                }
            }.Padding(-20, 0).Top();
        }

        /// <summary>
        /// The block uses three equal columns: months and days until the next birthday as
        /// number-and-unit pairs in adaptive color, then the weekday text bound to
        /// NextBirthdayDayOfWeek at size 17. As in the other blocks, the negative horizontal
        /// padding of 20 widens the content relative to the block's default insets.
        /// </summary>
        ContentBlock NextBirthdayBlock()
        {
            return new ContentBlock("Next birthday")
            {
                CustomFrame = new List<View>
                {
                    new Spacer(),
                    new Grid
                    {
                        ColumnDefinitions = Columns.Define(Star,Star,Star),
                        Children=
                        {
                            AgeSummaryStackLayout("NextBirthdayMonths","Month",isDynamicColor:true).Column(0),
                            AgeSummaryStackLayout("NextBirthdayDays","Day",isDynamicColor:true).Column(1),
                            new AdaptiveLabel{FontFamily = Constants.AppFonts.DefaultRegular}.Bind(Label.TextProperty, "NextBirthdayDayOfWeek", source: ViewModel)
                                .FontSize(17).Column(2).Center().DynamicResource(Label.TextColorProperty, AdaptiveLabelColor)
                        }
                    }.Margins(0,0,5,0),
                    new ContentBlockEndSpacer()
                }
            }.Padding(-20,0);
        }
    }
}
