/*
 * Builds a discount calculator screen whose labels and keypad are bound to a
 * DiscountPageViewModel. The constructor sets up the page header: the title, a hidden footer and a
 * star icon that toggles a favorite. Build then creates two shared span styles and assembles a
 * three-row grid. The rows hold tappable input labels, a framed result panel and a digit keypad.
 * Tapping an input label sends its DiscountEntity to the view model's SelectFieldCmd, and keypad
 * taps go to the view model's digit, delete and clear commands.
 */
using Templates.Buttons.NewCalculatorButtons;
using Enums;
using Microsoft.AppCenter.Crashes;
using Cyvirex.Templates.Icons;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Views.Menu.Discount;
using Cyvirex.Templates.Labels;
using Cyvirex.Helpers.ResourceSetter;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Views.Menu.Discount
{
    public class DiscountPage : HeadingFooterPage<DiscountPageViewModel>
    {
        /// <summary>
        /// Build assigns both styles. DiscountEntitiesBlock reads them when it creates its spans,
        /// so Build has to set them before it calls that method, or the spans would get a null
        /// style and none of the 17/28 font settings.
        /// </summary>
        private Style _headerStyle, _valueStyle;

        /// <summary>
        /// Shows the computed results in a borderless-shadow frame with two equal star columns:
        /// AmountSaved on the left and FinalPrice in column 1. Each label has a fixed 17pt caption
        /// span ending in a newline, then a bound 25pt value span, so the number sits on its own
        /// line under the caption.
        /// </summary>
        private Frame CalculatedDiscountBlock()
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
                            // The text colour comes from the AdaptiveLabelColor dynamic resource
                            // rather than a fixed colour, so it follows any later change to that
                            // resource.
                            FontFamily = Constants.AppFonts.DefaultRegular,
                            HorizontalTextAlignment = TextAlignment.Center,
                            FormattedText = new FormattedString
                            {
                                Spans =
                                {
                                    new Span{Text="Amount Saved\n"}.Font(family:Constants.AppFonts.DefaultRegular,size:17),
                                    new Span().Bind(Span.TextProperty,nameof(DiscountPageViewModel.AmountSaved),source:ViewModel).Font(family:Constants.AppFonts.DefaultRegular,size:25)
                                }
                            }
                        }.DynamicResource(Label.TextColorProperty,Constants.AppColorResources.AdaptiveLabelColor)
                        .Center(),

                        new AdaptiveLabel
                        {
                            FontFamily = Constants.AppFonts.DefaultRegular,
                            HorizontalTextAlignment = TextAlignment.Center,
                            FormattedText = new FormattedString
                            {
                                Spans =
                                {
                                    new Span{Text="Final Price\n"}.Font(family:Constants.AppFonts.DefaultRegular,size:17),
                                    new Span().Bind(Span.TextProperty,nameof(DiscountPageViewModel.FinalPrice),source:ViewModel).Font(family:Constants.AppFonts.DefaultRegular,size:25)
                                }
                            }
                        }.DynamicResource(Label.TextColorProperty,Constants.AppColorResources.AdaptiveLabelColor)
                        .Column(1).Center()
                    }
                }.Center()
            };
        }

        /// <summary>
        /// Lays out the three input fields on a 2x2 star grid. Original Price sits in row 0 and
        /// spans both columns. Discount is also in row 0, placed in column 1 and right-aligned.
        /// Added Tax spans row 1 and is centred horizontally.
        /// </summary>
        private Grid DiscountEntitiesBlock() =>
            new Grid
            {
                ColumnDefinitions = Columns.Define(Star, Star),
                RowDefinitions = Rows.Define(Star, Star),
                Children =
                {
                     // label : OriginalPrice
                    new AdaptiveLabel
                    {
                        // Each label's colour is bound by a string path (OriginalPriceColor,
                        // DiscountColor, AddedTaxColor) rather than nameof, so the compiler does
                        // not check these names against the view model. The Discount and Added Tax
                        // values use the "{0}%" format, so a bound value of 15 shows as "15%".
                        FontFamily = Constants.AppFonts.DefaultRegular,
                        FormattedText = new FormattedString
                        {
                            Spans =
                            {
                                new Span { Text = "Original Price\n", Style = _headerStyle },
                                new Span{ Style = _valueStyle }.Bind(Span.TextProperty, nameof(DiscountPageViewModel.OriginalPrice), source: ViewModel)
                            }
                        }
                    }
                    .Bind(Label.TextColorProperty, "OriginalPriceColor", source: ViewModel)
                    .TapGesture(SelectFieldAction(DiscountEntity.OriginalPrice))
                    .ColumnSpan(2),

                    // label : Discount 
                    new AdaptiveLabel
                    {
                        FontFamily = Constants.AppFonts.DefaultRegular,
                        HorizontalTextAlignment = TextAlignment.End,
                        FormattedText = new FormattedString
                        {
                            Spans =
                            {
                                new Span { Text = "Discount\n", Style = _headerStyle },
                                new Span{ Style = _valueStyle }.Bind(Span.TextProperty, nameof(DiscountPageViewModel.Discount), stringFormat: "{0}%", source: ViewModel)
                            }
                        }
                    }
                    .Bind(Label.TextColorProperty, "DiscountColor", source: ViewModel)
                    .TapGesture(SelectFieldAction(DiscountEntity.Discount))
                    .Column(1).End(),

                    // label : Added Tax 
                    new AdaptiveLabel
                    {
                        FontFamily = Constants.AppFonts.DefaultRegular,
                        HorizontalTextAlignment = TextAlignment.Center,
                        FormattedText = new FormattedString
                        {
                            Spans =
                            {
                                new Span { Text = "Added Tax\n", Style = _headerStyle },
                                new Span{ Style = _valueStyle }.Bind(Span.TextProperty, nameof(DiscountPageViewModel.AddedTax), stringFormat: "{0}%", source: ViewModel)
                            }
                        }
                    }
                    .Bind(Label.TextColorProperty, "AddedTaxColor", source: ViewModel)
                    .TapGesture(SelectFieldAction(DiscountEntity.AddedTax))
                    .Row(1).ColumnSpan(2).CenterHorizontal()
                }
            };

        /// <summary>
        /// Returns the configurator that TapGesture applies to each label's recognizer. It binds
        /// SelectFieldCmd from the view model and fixes the CommandParameter to the given entity,
        /// so one command serves all three fields. For example, tapping the Discount label runs
        /// SelectFieldCmd with DiscountEntity.Discount.
        /// </summary>
        private Action<TapGestureRecognizer> SelectFieldAction(DiscountEntity discountEntity) => tap =>
        {
            tap.Bind("SelectFieldCmd", source: ViewModel);
            tap.CommandParameter = discountEntity;
        };

        /// <summary>
        /// The constructor works with the viewModel parameter directly, while the builder methods
        /// use the ViewModel property. The star icon's colour follows FavoriteBtnTextColor, and
        /// tapping it runs ManipulateFavoriteCmd.
        /// </summary>
        public DiscountPage(DiscountPageViewModel viewModel) : base(ref viewModel)
        {
            IsFooterVisible = false;
            PageTitle = "Discount";
            NavigationBarRightIcons = new List<PageHeadingIcon>
            {
                new PageHeadingIcon(Fonts.FontAwesomeSolid.Star, true)
                    .Bind(PageHeadingIcon.IconColorProperty,nameof(viewModel.FavoriteBtnTextColor),source:viewModel)
                    .BindTapGesture(nameof(viewModel.ManipulateFavoriteCmd),viewModel)
            };
        }

        public override void Build()
        {
            // Headers use 17pt and values use 28pt in the same regular font, which gives the same
            // caption/value look as the result panel with a larger number.
            _headerStyle = new Style(typeof(Span))
            {
                Setters =
                {
                    Helper.Add(Span.FontFamilyProperty, Constants.AppFonts.DefaultRegular),
                    Helper.Add(Span.FontSizeProperty,17)
                }
            };

            _valueStyle = new Style(typeof(Span))
            {
                Setters =
                {
                    Helper.Add(Span.FontFamilyProperty, Constants.AppFonts.DefaultRegular),
                    Helper.Add(Span.FontSizeProperty,28)
                }
            };

            // The row heights are 150 for the inputs and 170 for the results, and the star row
            // gives the keypad all remaining height. The 40-unit horizontal padding applies to all
            // three rows.
            var grid = new Grid
            { 
                Padding = new Thickness(40, 0),
                RowDefinitions = Rows.Define(150, 170, Star),
                Children =
                {
                    DiscountEntitiesBlock(),
                    CalculatedDiscountBlock().CenterVertical().Row(1),
                    new DigitsBlock
                    {
                        IsStandardDigitsBlock = true,
                    }
                    .Bind(DigitsBlock.AllClearCmdProperty,nameof(ViewModel.AllClearCmd),source:ViewModel)
                    .Bind(DigitsBlock.CalcBtnTapCmdProperty,nameof(ViewModel.DigitTappedCmd),source:ViewModel)
                    .Bind(DigitsBlock.DecimalPointTapCmdProperty,nameof(ViewModel.AppendDecimalPointCmd),source:ViewModel)
                    .Bind(DigitsBlock.DeleteCmdProperty,nameof(ViewModel.DeleteCmd),source:ViewModel)
                    .CenterVertical().Row(2)
                }
            };

            // Handing the grid to InnerContent is the last step, after all bindings on it have
            // been set up.
            InnerContent = grid;
        }
    }
}
