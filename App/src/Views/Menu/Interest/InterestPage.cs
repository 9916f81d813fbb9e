/*
 * Builds the screen of an interest calculator: a 220-unit top row of tappable input fields, a
 * 100-unit row showing total interest and final value, and a digit keypad filling the rest. Every
 * value shown is bound to the InterestCalculatorViewModel handed to the constructor, and every tap
 * is routed to one of its commands. Tapping a field sends that field's InterestEntity to
 * SelectFieldCmd, and the keypad sends digits, decimal point, delete and all clear to their own
 * commands. The constructor sets up the page header, and Build must create the two span styles
 * before the field grid reads them.
 */
using System;
using System.Collections.Generic;
using Cyvirex.Constants;
using Constants;

using Cyvirex.Templates.Pages.HeadingFooterPages;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Essentials;
using Xamarin.Forms;
using Enums;
using Cyvirex.Helpers.ResourceSetter;
using Cyvirex.Templates.Frames;
using Templates.Buttons.NewCalculatorButtons;
using Cyvirex.Templates.Grids.OneButtonGrids;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Popups.PopupBases;
using Cyvirex.Templates.Buttons.FrameButtons;

namespace Views.Menu.Interest
{
    public partial class InterestPage : HeadingFooterPage<InterestCalculatorViewModel>
    {
        /// <summary>
        /// Span styles shared by the four input labels: header lines at size 15, value lines at
        /// size 26. Both stay null until Build assigns them.
        /// </summary>
        private Style _headerStyle, _valueStyle;

        /// <summary>
        /// Result panel with two centred labels. Each label holds two spans, so the "\n" puts a
        /// size-17 caption above a size-25 value bound to TotalInterest or FinalValue.
        /// </summary>
        private Frame CalculatedInterestBlock()
        {
            return new Frame
            {
                BackgroundColor = Color.Transparent,
                BorderColor = Color.LightGray,
                HasShadow = false,
                Padding = new Thickness(10),
                Content = new Grid
                {
                    ColumnDefinitions = Columns.Define(Star, Star),
                    Children =
                    {
                        new AdaptiveLabel
                        {
                            // The first label takes the grid's default column 0, and the second is
                            // moved to column 1. Both take their text colour from the
                            // AdaptiveLabelColor dynamic resource, so it follows theme changes.
                            HorizontalTextAlignment = TextAlignment.Center,
                            FontFamily = AppFonts.DefaultRegular,
                            FormattedText = new FormattedString {Spans = {new Span {Text="Total Interest\n"}.Font(AppFonts.DefaultRegular, 17), new Span().Bind(Span.TextProperty,nameof(ViewModel.TotalInterest),source: ViewModel).Font(AppFonts.DefaultRegular, 25)}},
                        }.Center()
                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor),

                        new AdaptiveLabel
                        {
                            HorizontalTextAlignment = TextAlignment.Center,
                            FontFamily = AppFonts.DefaultRegular,
                            FormattedText = new FormattedString {Spans = {new Span {Text="Final Value\n"}.Font(AppFonts.DefaultRegular, 17), new Span().Bind(Span.TextProperty,nameof(ViewModel.FinalValue),source: ViewModel).Font(AppFonts.DefaultRegular, 25)}},
                        }.Column(1)
                        .Center()
                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor)
                        
                    }
                }
            };
        }

        /// <summary>
        /// Alternative result layout. Each column stacks an EntryHeader caption over a label bound
        /// to TotalInterest or FinalValue, rather than using a two-span formatted label.
        /// </summary>
        private Grid CalculatedValuesBlock()
        {
            return new Grid
            {
                ColumnDefinitions = Columns.Define(Star, Star),
                Children =
                {
                    new Frame {BackgroundColor = Color.Transparent, HasShadow = false, Padding = 0, Content = new StackLayout {Children = {new EntryHeader{ FontFamily = AppFonts.DefaultRegular, Text = "Total Interest"}, new AdaptiveLabel{FontFamily = AppFonts.DefaultRegular}.Bind(Label.TextProperty,nameof(ViewModel.TotalInterest),source: ViewModel).CenterHorizontal().DynamicResource(Label.TextColorProperty,AppColorResources.AdaptiveLabelColor)}}}
                    .Column(0)
                    .Center(),

                    new Frame {BackgroundColor = Color.Transparent, HasShadow = false, Padding = 0, Content = new StackLayout {Children = {new EntryHeader{ FontFamily = AppFonts.DefaultRegular, Text = "Final Value"}, new AdaptiveLabel{FontFamily = AppFonts.DefaultRegular}.Bind(Label.TextProperty,nameof(ViewModel.FinalValue),source: ViewModel).CenterHorizontal().DynamicResource(Label.TextColorProperty,AppColorResources.AdaptiveLabelColor)}}}
                    .Column(1)
                    .Start()
                    .Center()
                }
            };
        }

        /// <summary>
        /// Input grid, two columns by three rows. The interest-type button spans row 0. Principal
        /// and rate sit in row 1, and time period and frequency in row 2, with right-hand fields
        /// end-aligned. Each field's text colour is bound through a literal path (for example
        /// "PrincipalValueColor"), so the view model can recolour fields individually.
        /// </summary>
        private Grid InterestEntitiesBlock()
        {
            return new Grid
            {
                ColumnDefinitions = Columns.Define(Star, Star),

                RowDefinitions = Rows.Define(Star, Star, Star),

                Children =
                {
                    new OneButtonGrid {BtnState="E", IconText="\uE529", LabelText="Interest Type", Padding = 0}
                    .Bind(OneButtonGrid.BtnTextProperty,nameof(ViewModel.InterestType),source: ViewModel)
                    .Bind(OneButtonGrid.TapCommandProperty,nameof(ViewModel.ChangeInterestTypeCmd),source: ViewModel)
                    .DynamicResource(OneButtonGrid.IconBackgroundColorProperty, AppColorResources.AdaptiveOrange)
                    .ColumnSpan(2),

                    new AdaptiveLabel
                    {
                        FontFamily = AppFonts.DefaultRegular,
                        FormattedText = new FormattedString {Spans = {new Span {Text="Principal Value\n", Style = _headerStyle },new Span {Style = _valueStyle}
                        .Bind(Span.TextProperty,nameof(ViewModel.PrincipalValue), source: ViewModel)
                        }}
                    }.Bind(Label.TextColorProperty, "PrincipalValueColor", source: ViewModel)
                    .TapGesture(SelectFieldAction(InterestEntity.PrincipalValue))
                    .Row(1),

                     new AdaptiveLabel
                    {
                        FontFamily = AppFonts.DefaultRegular,
                        HorizontalTextAlignment = TextAlignment.End,
                        FormattedText = new FormattedString {Spans = {new Span {Text="Annual Interest Rate\n", Style = _headerStyle },new Span {Style = _valueStyle}
                        .Bind(Span.TextProperty,nameof(ViewModel.InterestRate), stringFormat : "{0}%", source: ViewModel)
                        }}
                    }.Bind(Label.TextColorProperty, "InterestRateColor", source: ViewModel)
                    .TapGesture(SelectFieldAction(InterestEntity.InterestRate))
                    .Column(1)
                    .Row(1),

                    new AdaptiveLabel
                    {
                        FontFamily = AppFonts.DefaultRegular,
                        FormattedText = new FormattedString {Spans = {new Span {Text="Time Period (years)\n", Style = _headerStyle },new Span {Style = _valueStyle}
                        .Bind(Span.TextProperty,nameof(ViewModel.TimePeriod), source: ViewModel)
                        }}
                    }.Bind(Label.TextColorProperty, "TimePeriodColor", source: ViewModel)
                    .TapGesture(SelectFieldAction(InterestEntity.TimePeriod))
                    .Row(2),

                    new AdaptiveLabel
                    {
                        HorizontalTextAlignment = TextAlignment.End,
                        FontFamily = AppFonts.DefaultRegular,
                        FormattedText = new FormattedString {Spans = {new Span {Text="Frequency\n", Style = _headerStyle },new Span {Style = _valueStyle}
                        .Bind(Span.TextProperty,nameof(ViewModel.CompoundFrequency), source: ViewModel)
                        }}
                    }.Bind(Label.TextColorProperty, "CompoundFrequencyColor", source: ViewModel)
                    .Bind(OpacityProperty,nameof(ViewModel.IsCompoundFrequencyVisible), source: ViewModel, convert: (bool isCompoundInterest) => isCompoundInterest ? 1 : 0.3)
                    .TapGesture(SelectFieldAction(InterestEntity.CompoundFrequency))
                    .Column(1)
                    .Row(2)
                }
            };
        }

        /// <summary>
        /// The returned action captures the given entity, so each label's recognizer passes its own
        /// field to SelectFieldCmd. For example, tapping the rate label sends
        /// InterestEntity.InterestRate.
        /// </summary>
        private Action<TapGestureRecognizer> SelectFieldAction(InterestEntity interestEntity)
        {
            return e => e.Bind(nameof(ViewModel.SelectFieldCmd), source: ViewModel).CommandParameter = interestEntity;
        }

        /// <summary>
        /// Hides the footer, sets the title and adds one star icon on the right of the navigation
        /// bar. The icon's colour is bound to FavoriteBtnTextColor and its tap runs
        /// ManipulateFavoriteCmd. Bindings here use the constructor's viewModel argument directly.
        /// </summary>
        public InterestPage(InterestCalculatorViewModel viewModel) : base(ref viewModel)
        {
            IsFooterVisible = false;
            PageTitle = "Interest";

            NavigationBarRightIcons = new List<Cyvirex.Templates.Icons.PageHeadingIcon>()
            {
                new Cyvirex.Templates.Icons.PageHeadingIcon(Fonts.FontAwesomeSolid.Star, true)
                .Bind(Cyvirex.Templates.Icons.PageHeadingIcon.IconColorProperty,nameof(viewModel.FavoriteBtnTextColor),source: viewModel)
                .BindTapGesture(nameof(viewModel.ManipulateFavoriteCmd), source: viewModel)
            };
        }

        /// <summary>
        /// Style creation comes first because InterestEntitiesBlock copies _headerStyle and
        /// _valueStyle into its spans when it runs. Spans built earlier would get null styles.
        /// </summary>
        public override void Build()
        {
            _headerStyle = new Style(typeof(Span))
            {
                Setters =
                {
                    Helper.Add(Span.FontFamilyProperty, AppFonts.DefaultRegular),
                    Helper.Add(Span.FontSizeProperty, 15)
                }
            };

            _valueStyle = new Style(typeof(Span))
            {
                Setters =
                {
                    Helper.Add(Span.FontFamilyProperty, AppFonts.DefaultRegular),
                    Helper.Add(Span.FontSizeProperty, 26)
                }
            };

            // InterestEntitiesBlock has no Row call, so it lands in row 0 (220 units high). The
            // result block takes row 1 (100 units), and the keypad takes the remaining star row. A
            // horizontal padding of 40 insets all three.
            Grid mainGrid = new Grid
            {
                Padding = new Thickness(40,0),
                RowDefinitions = Rows.Define(220, 100, Star),
                Children =
                {
                    InterestEntitiesBlock(),
                    CalculatedInterestBlock().Row(1).CenterVertical(),
                    new DigitsBlock {IsStandardDigitsBlock=true}
                    .Bind(DigitsBlock.AllClearCmdProperty,nameof(ViewModel.AllClearCmd), source: ViewModel)
                    .Bind(DigitsBlock.CalcBtnTapCmdProperty,nameof(ViewModel.DigitTappedCmd), source: ViewModel)
                    .Bind(DigitsBlock.DecimalPointTapCmdProperty,nameof(ViewModel.AppendDecimalPointCmd), source: ViewModel)
                    .Bind(DigitsBlock.DeleteCmdProperty,nameof(ViewModel.DeleteCmd), source: ViewModel)
                    .Row(2)
                    .CenterVertical()
                }
            };

            // Hands the finished grid to the base page as its body.
            InnerContent = mainGrid;
        }
    }
}
