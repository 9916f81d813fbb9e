/*
 * Builds a two-column BMI calculator page whose values and commands all live in
 * BodyMassIndexPageViewModel; the page itself only creates controls and binds them. The
 * constructor sets up the page chrome: it hides the footer, sets the title and adds a favourite
 * icon. Build places an input column and a results card side by side in one flex row. The input
 * column's share of the row width is recomputed from the view model's unit type and the runtime
 * platform. Values typed into the entries flow back to the view model through two-way bindings.
 * The computed BMI, its class and the class colour flow from the view model to the results card.
 */
using System;
using System.Collections.Generic;
using Constants;
using Extensions;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Grids.OneButtonGrids;
using Cyvirex.Templates.Grids.SingleEntryGrids;
using Cyvirex.Templates.Icons;
using Cyvirex.Templates.Misc;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using ViewModels.Menu.BMI;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Enums;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Views.Menu.BMI
{
    /// <summary>
    /// Page type: HeadingFooterPage typed to the BMI view model, which supplies the ViewModel
    /// property used as the binding source in Build and its helpers.
    /// </summary>
    public class BodyMassIndexPage : HeadingFooterPage<BodyMassIndexPageViewModel>
    {
        /// <summary>
        /// The view model goes to the base constructor by ref, so if the base constructor reassigns
        /// the argument, the bindings created below use that reassigned instance.
        /// </summary>
        public BodyMassIndexPage(BodyMassIndexPageViewModel viewModel) : base(ref viewModel)
        {
            // The page has no footer, so only the heading and the inner content are shown.
            IsFooterVisible = false;
            PageTitle = "Body Mass Index (BMI)";

            // The solid star icon's colour follows FavoriteBtnTextColor, and tapping it runs
            // ManipulateFavoriteCmd. The page marks nothing as a favourite itself.
            NavigationBarRightIcons = new List<PageHeadingIcon>
            { new PageHeadingIcon(Fonts.FontAwesomeSolid.Star, isSolidIcon: true)
                .Bind(PageHeadingIcon.IconColorProperty, nameof(viewModel.FavoriteBtnTextColor), source: viewModel)
                .BindTapGesture(nameof(viewModel.ManipulateFavoriteCmd), source: viewModel) };
        }

        /// <summary>
        /// Creates a new control tree on each call and assigns it to InnerContent, so ViewModel
        /// must already be set before this runs. Every binding here and in the two block helpers
        /// uses ViewModel as its explicit source rather than the page's BindingContext.
        /// </summary>
        public override void Build()
        {
            // The platform is read once, and the converter below captures the result, so a unit
            // change only does the switch and does not query the platform again.
            bool isAndroid = (Device.RuntimePlatform == Device.Android);

            // The horizontal padding of 40 on each side insets both blocks. SpaceBetween then puts
            // the input column at the left edge and the results card at the right edge, with any
            // leftover width between them.
            var containerLayout = new FlexLayout {
                Direction = FlexDirection.Row, JustifyContent = FlexJustify.SpaceBetween, Padding = new Thickness(40, 0) };
            // The input column's flex basis is bound to BMIUnitType, so switching units resizes
            // the column immediately. The results card gets no basis binding. Android gets
            // slightly larger fractions than other platforms for each unit type.
            containerLayout.Children.Add(BodyMassIndexCalculationBlock()
                .Bind(FlexLayout.BasisProperty,  nameof(ViewModel.BMIUnitType),
                      convert: (Enums.BMIUnitType unitType) =>
                      {
                          // Fractions by unit: Metric gives 0.24 on Android or 0.225 elsewhere,
                          // ImperialPound gives 0.32 or 0.300, and ImperialStone gives the widest
                          // at 0.40 or 0.375. The switch has no discard arm, so a BMIUnitType
                          // value outside these three makes the switch expression throw
                          // SwitchExpressionException during conversion.
                          float value = unitType switch
                          {
                              Enums.BMIUnitType.ImperialPound => isAndroid ? 0.32f : 0.300f,
                              Enums.BMIUnitType.ImperialStone => isAndroid ? 0.40f : 0.375f,
                              Enums.BMIUnitType.Metric => isAndroid ? 0.24f : 0.225f };
                          // A relative basis is a fraction of the flex row's main-axis length, not
                          // device units. For example, Metric on iOS gives 0.225, which is 22.5%
                          // of the padded row width.
                          return new FlexBasis(value, isRelative: true);
                      },
                      source: ViewModel));
            // Top() sets the card's vertical options to Start; ResultsBlock also sets Start
            // itself.
            containerLayout.Children.Add(ResultsBlock().Top());

            // The whole row becomes the page's inner content, replacing whatever an earlier Build
            // call assigned.
            InnerContent = containerLayout;
        }

        /// <summary>
        /// Stacks five input rows in a fixed order: unit type, first height, second height, first
        /// weight, second weight. The unit-type button shows UnitType and runs ChangeUnitTypeCmd
        /// when tapped. Each entry row binds its text two-way, and takes its label and maximum
        /// length from the view model, so those can differ by unit type. The entries also carry
        /// MinVal 0, MaxVal 999 and a width of 50. The second height and second weight rows are
        /// shown only while IsSecondHeightFieldVisible and IsSecondWeightFieldVisible are true.
        /// BtnState "E" is set as a literal and not bound.
        /// </summary>
        private FlexLayout BodyMassIndexCalculationBlock()
        {
            // Centre justification on a column flex centres the rows vertically, so hiding the
            // second height or weight row re-centres the remaining rows.
            var containerGrid = new FlexLayout {
                Direction = FlexDirection.Column, JustifyContent = FlexJustify.Center };

            // Unit Type
            containerGrid.Children.Add(
                new OneButtonGrid
                {
                    IconText = "\uf545", LabelText = "Unit Type", Padding = 0, BtnState = "E" }
                    .Bind(BaseGrid.BtnTextProperty, nameof(ViewModel.UnitType), source: ViewModel)
                    .Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.ChangeUnitTypeCmd), source: ViewModel)
                    .DynamicResource(BaseGrid.IconBackgroundColorProperty, AppColorResources.AdaptiveOrange));

            // First Height
            containerGrid.Children.Add(
                new SingleEntryGrid
                {
                    IconText = "\uf548", MaxVal = 999, MinVal = 0, EntryWidth = 50, Padding = 0 }
                    .Bind(SingleEntryGrid.EntryTextProperty, nameof(ViewModel.FirstHeight), BindingMode.TwoWay, source: ViewModel)
                    .Bind(BaseGrid.LabelTextProperty, nameof(ViewModel.FirstHeightStatement), source: ViewModel)
                    .Bind(SingleEntryGrid.EntryMaxLengthProperty, nameof(ViewModel.FirstHeightCharLimit), source: ViewModel)
                    .DynamicResource(BaseGrid.IconBackgroundColorProperty, AppColorResources.AdaptiveOrange)
                    .Top());

            // Second Height
            containerGrid.Children.Add(
                new SingleEntryGrid
                {
                    IconText = "\uf548", MaxVal = 999, MinVal = 0, EntryWidth = 50, Padding = 0 }
                    .Bind(SingleEntryGrid.EntryTextProperty, nameof(ViewModel.SecondHeight), BindingMode.TwoWay, source: ViewModel)
                    .Bind(BaseGrid.LabelTextProperty, nameof(ViewModel.SecondHeightStatement), source: ViewModel)
                    .Bind(SingleEntryGrid.EntryMaxLengthProperty, nameof(ViewModel.SecondHeightCharLimit), source: ViewModel)
                    .Bind(IsVisibleProperty, nameof(ViewModel.IsSecondHeightFieldVisible), source: ViewModel)
                    .DynamicResource(BaseGrid.IconBackgroundColorProperty, AppColorResources.AdaptiveOrange)
                    .Top());

            // First Weight
            containerGrid.Children.Add(
                new SingleEntryGrid
                {
                    IconText = "\uf496", MaxVal = 999, MinVal = 0, EntryWidth = 50, Padding = 0 }
                    .Bind(SingleEntryGrid.EntryTextProperty, nameof(ViewModel.FirstWeight), BindingMode.TwoWay, source: ViewModel)
                    .Bind(BaseGrid.LabelTextProperty, nameof(ViewModel.FirstWeightStatement), source: ViewModel)
                    .Bind(SingleEntryGrid.EntryMaxLengthProperty, nameof(ViewModel.FirstWeightCharLimit), source: ViewModel)
                    .DynamicResource(BaseGrid.IconBackgroundColorProperty, AppColorResources.AdaptiveOrange)
                    .Top());

            // Second Weight
            containerGrid.Children.Add(
                new SingleEntryGrid
                {
                    IconText = "\uf496", MaxVal = 999, MinVal = 0, EntryWidth = 50, Padding = 0 }
                    .Bind(SingleEntryGrid.EntryTextProperty, nameof(ViewModel.SecondWeight), BindingMode.TwoWay, source: ViewModel)
                    .Bind(BaseGrid.LabelTextProperty, nameof(ViewModel.SecondWeightStatement), source: ViewModel)
                    .Bind(IsVisibleProperty, nameof(ViewModel.IsSecondWeightFieldVisible), source: ViewModel)
                    .Bind(SingleEntryGrid.EntryMaxLengthProperty, nameof(ViewModel.SecondWeightCharLimit), source: ViewModel)
                    .DynamicResource(BaseGrid.IconBackgroundColorProperty, AppColorResources.AdaptiveOrange)
                    .Top());

            // The column's width is not set here; Build's basis binding controls it.
            return containerGrid;
        }

        /// <summary>
        /// Builds the results card. The top row shows the BodyMassIndex value in large orange text
        /// beside a "BMI" caption and the BodyMassIndexClass text in BodyMassIndexClassColor. Below
        /// that is a fixed reference scale. The scale's threshold labels (0, 18.5, 25.0, 30.0+) and
        /// band colours are literals and are not bound to the view model, so they stay the same
        /// whatever class the view model reports. Each band label uses the same hex colour string
        /// as its bar.
        /// </summary>
        private ContentBlock ResultsBlock()
        {
            // The card's padding of -20 is matched by the inner grid's padding of 20, so the
            // content lines up with the card's outer edge. Row 0 is a fixed 80 high for the result
            // sign, and row 1 takes the rest for the scale.
            // The scale grid uses three equal star columns, one band per class. The band bars sit
            // in row 3. The outer bars have margins of -5.9 on their inner side, which reaches
            // across the grid's default column spacing of 6 so the three bars join with almost no
            // gap. The middle bar has no margins. The "18.5" and "25.0" labels each span two
            // columns and are centred, so they sit on the boundary between bands. "0" and "30.0+"
            // are pinned to the far left and far right. Changing the column count or spacing means
            // moving these labels and margins as well.
            return new ContentBlock("Body Mass Index Result")
            {
                Padding = new Thickness(-20,0),
                VerticalOptions = LayoutOptions.Start,
                CustomFrame = new List<View> {
                    new Spacer(),
                    new Grid
                    {
                        RowDefinitions = Rows.Define(80, Star),
                        Padding = new Thickness(20, 0),
                        Children = {
                            // Body Mass Index result sign
                            new StackLayout {
                                // The number sits on the left, with the caption and class stacked
                                // on its right. The inner stack's spacing of -4 pulls "BMI" and
                                // the class text closer together. The number's bottom padding of
                                // -10 trims space under its large glyphs so the sign fits the
                                // fixed 80-high row.
                                Orientation = StackOrientation.Horizontal,
                                Children =
                                {
                                    new AdaptiveLabel().Bind(Label.TextProperty, nameof(ViewModel.BodyMassIndex), source: ViewModel)
                                        .FontSize(60)
                                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveOrange)
                                        .Padding(0, 0, 0, -10),
                                    new StackLayout
                                    {
                                         Spacing = -4,
                                         Children =
                                         {
                                             new AdaptiveLabel { Text = "BMI" }.FontSize(30)
                                                .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor),
                                             new AdaptiveLabel()
                                                 .Bind(Label.TextProperty, nameof(ViewModel.BodyMassIndexClass), source: ViewModel)
                                                 .Bind(Label.TextColorProperty, nameof(ViewModel.BodyMassIndexClassColor), source: ViewModel)
                                                 .FontSize(15)
                                         }
                                    }
                                }
                            }.Center(),
                            new Grid {
                                ColumnDefinitions = Columns.Define(Star, Star, Star),
                                RowDefinitions = Rows.Define(10, 35, Star, Star, 40),
                                Children = {
                                    new BoxView {
                                        // Scale rows, from the top: a 10-high strip carrying a
                                        // 0.5-high grey rule across all three columns, a 35-high
                                        // "More Information" heading, the band names, the bars,
                                        // and a 40-high row for the threshold numbers. The two
                                        // Star rows split the remaining height equally between the
                                        // band names and the bars.
                                        BackgroundColor = Color.Gray }.ColumnSpan(3).Top().Height(0.5),
                                    // More info guide label
                                    new AdaptiveLabel { FontFamily = AppFonts.DefaultRegular, Text = "More Information" }
                                        .ColumnSpan(3)
                                        .Row(1)
                                        .Center()
                                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor),
                                    new AdaptiveLabel { FontFamily = AppFonts.DefaultRegular, Text = "Under", TextColor = "4F90E3".ToColor() }
                                        .Row(2)
                                        .Center(),
                                    new AdaptiveLabel { FontFamily = AppFonts.DefaultRegular, Text = "Normal", TextColor = "5AB900".ToColor() }
                                        .Column(1)
                                        .Row(2)
                                        .Center(),
                                    new AdaptiveLabel { FontFamily = AppFonts.DefaultRegular, Text = "Over", TextColor = "E75168".ToColor() }
                                        .Column(2)
                                        .Row(2)
                                        .Center(),
                                    new BoxView { BackgroundColor = "4F90E3".ToColor() }
                                        .Row(3)
                                        .Height(2.5)
                                        .CenterVertical()
                                        .Margins(left: 2, right: -5.9),
                                    new BoxView { BackgroundColor = "5AB900".ToColor() }
                                        .Column(1)
                                        .Row(3)
                                        .Height(2.5)
                                        .CenterVertical(),
                                    new BoxView { BackgroundColor = "E75168".ToColor() }
                                        .Column(2)
                                        .Row(3)
                                        .Height(2.5)
                                        .CenterVertical()
                                        .Margins(right: 2, left: -5.9),
                                    new AdaptiveLabel { FontFamily = AppFonts.DefaultRegular, Text = "0" }
                                        .Column(0)
                                        .Row(4).Top().Start()
                                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor),
                                    new AdaptiveLabel { FontFamily = AppFonts.DefaultRegular, Text = "18.5" }
                                        .Column(0)
                                        .ColumnSpan(2)
                                        .Row(4)
                                        .Top()
                                        .CenterHorizontal()
                                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor),
                                    new AdaptiveLabel { FontFamily = AppFonts.DefaultRegular, Text = "25.0" }
                                        .Column(1)
                                        .ColumnSpan(2)
                                        .Row(4)
                                        .Top()
                                        .CenterHorizontal()
                                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor),
                                    new AdaptiveLabel { FontFamily = AppFonts.DefaultRegular, Text = "30.0+" }
                                        .Column(2)
                                        .Row(4)
                                        .Top()
                                        .End()
                                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor)
                                }
                            }.Row(1)
                        }
                    }
                }
            };
        }
    }
}
