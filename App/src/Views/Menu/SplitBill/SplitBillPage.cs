/*
 * Builds the Split Bill screen in code with Xamarin Community Toolkit markup, binding its controls
 * to the page's view model. The constructor hands the view model to the base page, hides the
 * footer, sets the title and adds a star icon wired to the view model. Build then stacks three
 * blocks from top to bottom: bill inputs, a horizontal list of persons with contribution entries,
 * and a contribution summary with a chart and per-person text. The persons list and the summary
 * list both take their items from PersonAndContributionCollection, so one change there shows up in
 * both. Column placement, visibility and read-only state inside each person row depend on bindings
 * to SplitBillType.
 */
using Constants;
using Cyvirex.Constants;
using Cyvirex.Renderers;
using Cyvirex.Templates.Buttons.FrameButtons;
using Cyvirex.Templates.Charts;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Frames;
using Cyvirex.Templates.Grids.ArrowGrids;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Grids.OneButtonGrids;
using Cyvirex.Templates.Icons;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Labels.Popup;
using Cyvirex.Templates.Misc;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using System.Collections.Generic;
using System;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Views.Menu.SplitBill
{
    /// <summary>
    /// Most bindings pass the ViewModel property as an explicit source, so they resolve against the
    /// view model rather than the element's BindingContext. The bindings inside the item templates
    /// that use plain string paths ("Name", "Contribution", "ContributionSummary") have no source,
    /// so they resolve against each collection item instead.
    /// </summary>
    public class SplitBillPage : HeadingFooterPage<SplitBillPageViewModel>
    {
        /// <summary>
        /// Lays out the bill inputs in one column of five rows: split type, add person, currency, a
        /// header label and the total entry. Rows 0–2 and 4 share the remaining height equally,
        /// while row 3 is Auto and sized to the header label. Children without a Row call, such as
        /// the split type button, fall into row 0.
        /// </summary>
        private Grid BillCalculationBlock()
        {
            // Row 4 holds two overlapping children: the total entry, with a left margin of 60, and
            // a currency frame with a WidthRequest of 60 aligned to the start. The frame therefore
            // fills the gap the margin leaves, so the currency appears as a prefix beside the
            // typed amount. Both use bottom margin 1 and the same background resource so they line
            // up.
            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowDefinitions = Rows.Define
                (
                    Star,
                    Star,
                    Star,
                    Auto,
                    Star
                ),
                Children =
                {
                    new OneButtonGrid
                    {
                        // The button text is bound to SplitBillType, so it shows the current mode,
                        // and tapping it runs SplitBillTypeTappedCmd on the view model. The three
                        // bound items in this grid all take their icon background from the
                        // AdaptiveOrange dynamic resource, so a theme change recolours them
                        // without rebuilding the page.
                        BtnState = "E",
                        IconText = "\U0000e312",
                        LabelText = "Split Type",
                        Padding = 0
                    }.Bind
                    (
                        BaseGrid.BtnTextProperty,
                        nameof(ViewModel.SplitBillType),
                        source: ViewModel
                    ).Bind
                    (
                        BaseGrid.TapCommandProperty,
                        nameof(ViewModel.SplitBillTypeTappedCmd),
                        source: ViewModel
                    ).DynamicResource
                    (
                        BaseGrid.IconBackgroundColorProperty,
                        nameof(AppColorResources.AdaptiveOrange)
                    ),
                    new ArrowGrid
                    {
                        IconText = "\U0000f234",
                        LabelText = "Add Person",
                        Padding = 0
                    }.Bind
                    (
                        BaseGrid.TapCommandProperty,
                        nameof(ViewModel.AddPersonCmd),
                        source: ViewModel
                    ).DynamicResource
                    (
                        BaseGrid.IconBackgroundColorProperty,
                        nameof(AppColorResources.AdaptiveOrange)
                    ).Row(1),
                    new ArrowGrid
                    {
                        IconText = "\U0000e1f3",
                        LabelText = "Select Currency",
                        Padding = 0
                    }.Bind
                    (
                        BaseGrid.TapCommandProperty,
                        nameof(ViewModel.OpenCurrencyUnitPopupCmd),
                        source: ViewModel
                    ).Bind
                    (
                        BaseGrid.TapCommandParamProperty,
                        nameof(ViewModel.SelectedCurrencyId),
                        source: ViewModel
                    ).Bind
                    (
                        BaseGrid.ValueTextProperty,
                        nameof(ViewModel.SelectedCurrency),
                        source: ViewModel
                    ).DynamicResource
                    (
                        BaseGrid.IconBackgroundColorProperty,
                        nameof(AppColorResources.AdaptiveOrange)
                    ).Row(2),
                    new EntryHeaderLabel("Total Bill:").Row(3).Padding(0),
                    new BorderlessEntry
                    {
                        FontFamily = AppFonts.DefaultRegular,
                        Keyboard = Keyboard.Numeric,
                        MaxLength = 10
                    }.Bind
                    (
                        BorderlessEntry.TextProperty,
                        nameof(ViewModel.TotalBill),
                        source: ViewModel
                    ).Row(4)
                    .DynamicResource
                    (
                        Entry.BackgroundColorProperty,
                        nameof(BaseColorResources.EntryFrameBackgroundColor)
                    ).Margins
                    (
                        left: 60,
                        bottom: 1
                    ),
                    new CustomFrame
                    {
                        HasShadow = false,
                        WidthRequest = 60,
                        Content = new AdaptiveLabel
                        {
                            FontFamily = AppFonts.DefaultRegular
                        }.Bind
                        (
                            AdaptiveLabel.TextProperty,
                            nameof(ViewModel.SelectedCurrency),
                            source: ViewModel
                        ).Center().Margins
                        (
                            0,
                            (Device.RuntimePlatform == "Android") ?
                            0 : 1,
                            0,
                            0
                        ).DynamicResource
                        (
                            Label.TextColorProperty,
                            nameof(AppColorResources.AdaptiveLabelColor)
                        )               
                    }.Row(4).Padding(0).Start().Margins
                    (
                        right: 0,
                        bottom: 1
                    ).DynamicResource
                    (
                        VisualElement.BackgroundColorProperty,
                        nameof(BaseColorResources.EntryFrameBackgroundColor)
                    )
                }
            };
            // The returned grid is created fresh on each call. It is only attached to the page
            // when Build adds it to the stack layout.
            return grid;
        }

        /// <summary>
        /// Wraps the summary in a ContentBlock titled "Contribution Summary" whose CustomFrame list
        /// holds a spacer followed by a two-row grid. Row 0 is fixed at 80 units for the totals,
        /// chart and status. Row 1 takes the remaining height for a separator, a heading and the
        /// per-person list. The block's horizontal padding of -20 is offset by the inner grid's
        /// horizontal padding of 15.
        /// </summary>
        private ContentBlock ContributionSummaryBlock()
        {
            return new ContentBlock("Contribution Summary")
            {
                Padding = new Thickness(-20, 0),
                CustomFrame = new List<View>
                {
                    new Spacer(),
                    new Grid
                    {
                        RowDefinitions = Rows.Define
                        (
                            80,
                            Star
                        ),
                        Padding = new Thickness(15, 0),
                        Children = 
                        {
                            new Grid
                            {
                                // The grid has two columns and three equal rows. Row 0 holds a
                                // caption and an amount label, both spanning the two columns; they
                                // do not collide because the caption keeps default start alignment
                                // and the amount is aligned to the end. Row 1 holds the chart
                                // across both columns. Row 2 has only the status label in column
                                // 1, and column 0 of that row stays empty.
                                ColumnDefinitions = Columns.Define
                                (
                                    Star,
                                    Star
                                ),
                                RowDefinitions = Rows.Define
                                (
                                    Star,
                                    Star,
                                    Star
                                ),
                                Children = 
                                {
                                    new AdaptiveLabel
                                    {
                                        // The amount label next to this caption joins two bound
                                        // spans: SelectedCurrency, then CurrentContributions
                                        // formatted with " {0:N2}". For example, 1234.5 under a
                                        // culture that groups with commas renders as " 1,234.50",
                                        // always with two decimals and a leading space that
                                        // separates it from the currency text. Only that second
                                        // span takes the AdaptiveOrange colour; the currency span
                                        // keeps the label's colour.
                                        FontFamily = AppFonts.DefaultRegular,
                                        Text = "Current contributions:"
                                    }.ColumnSpan(2).CenterVertical()                                  
                                    .DynamicResource
                                    (
                                        Label.TextColorProperty,
                                        nameof(AppColorResources.AdaptiveLabelColor)
                                    ),
                                    new AdaptiveLabel
                                    {
                                        FontFamily = AppFonts.DefaultRegular,
                                        FormattedText = new FormattedString
                                        {
                                            Spans = 
                                            {
                                                new Span
                                                {
                                                }.Bind
                                                (
                                                    Span.TextProperty, 
                                                    nameof(ViewModel.SelectedCurrency),
                                                    source: ViewModel
                                                ),
                                                new Span
                                                {
                                                }.Bind
                                                (
                                                    Span.TextProperty,
                                                    nameof(ViewModel.CurrentContributions),
                                                    stringFormat: " {0:N2}",
                                                    source: ViewModel
                                                ).DynamicResource
                                                (
                                                    Span.TextColorProperty,
                                                    nameof(AppColorResources.AdaptiveOrange)
                                                )
                                            }
                                        }
                                    }.ColumnSpan(2).CenterVertical().End()                             
                                    .DynamicResource
                                    (
                                        Label.TextColorProperty,
                                        nameof(AppColorResources.AdaptiveLabelColor)
                                    ),
                                    new ChartView
                                    {
                                    }.Bind
                                    (
                                        ChartView.ChartProperty,
                                        nameof(ViewModel.CurrentContributionChart),
                                        source: ViewModel
                                    ).ColumnSpan(2).Row(1).Margins(0, 5, 0, 0),
                                    new AdaptiveLabel
                                    {
                                        FontFamily = AppFonts.DefaultRegular
                                    }.Bind
                                    (
                                        AdaptiveLabel.TextProperty,
                                        nameof(ViewModel.IsComplete),
                                        convert: (bool isComplete) =>
                                        {
                                            // Maps IsComplete to the displayed word: true gives
                                            // "Complete" and false gives "Incomplete". A second
                                            // binding on the same property sets the colour, so
                                            // text and colour always change together.
                                            return isComplete ?
                                            "Complete" : "Incomplete";
                                        },
                                        source: ViewModel
                                    ).Bind
                                    (
                                        Label.TextColorProperty,
                                        nameof(ViewModel.IsComplete),
                                        convert: (bool isComplete) =>
                                        {
                                            // Color.FromHex parses the six-digit string as an RGB
                                            // colour, choosing one of two fixed values by
                                            // IsComplete. These colours are hard-coded, unlike the
                                            // other labels, which use dynamic resources, so they
                                            // do not follow theme changes.
                                            return Color.FromHex
                                            (
                                                (isComplete) ?
                                                "5AB900" : "E75168"
                                            );
                                        },
                                        source: ViewModel
                                    ).Column(1).Row(2).CenterVertical().End()
                                }
                            }.Row(0),
                            new Grid
                            {
                                RowDefinitions = Rows.Define
                                (
                                    10,
                                    35,
                                    Auto
                                ),
                                Children = 
                                {
                                    new BoxView
                                    {
                                        // A 0.5-unit-high BoxView pinned to the top of the 10-unit
                                        // row 0 acts as a thin divider between the summary and the
                                        // details. The details rows are 10, 35 and Auto: divider,
                                        // the "Contribution information" heading centred in row 1,
                                        // and the horizontal list in row 2.
                                        BackgroundColor = Color.Gray
                                    }.Top().Height(0.5),
                                    new AdaptiveLabel
                                    {
                                        FontFamily = AppFonts.DefaultRegular,
                                        Text = "Contribution information"
                                    }.Row(1).Center()                                   
                                    .DynamicResource
                                    (
                                        Label.TextColorProperty,
                                        nameof(AppColorResources.AdaptiveLabelColor)
                                    ),
                                    new CollectionView
                                    {
                                        ItemsLayout = new LinearItemsLayout
                                        (
                                            ItemsLayoutOrientation.Horizontal
                                        )
                                        {
                                            ItemSpacing = 20
                                        },
                                        ItemTemplate = new DataTemplate
                                        (
                                        () =>
                                        {
                                            // Creates one two-column grid per collection item: a
                                            // 20-unit icon column and a text column. The text
                                            // joins the item's Name, the literal " contributed "
                                            // and the item's ContributionSummary. Because these
                                            // bindings have no source, every item in
                                            // PersonAndContributionCollection needs both
                                            // properties; if one is missing, the span simply stays
                                            // empty, since binding failures are silent.
                                            return new Grid
                                            {
                                                ColumnDefinitions = Columns.Define
                                                (
                                                    20,
                                                    Star
                                                ),
                                                Children = 
                                                {
                                                    new Label
                                                    {
                                                        // The icon is a font glyph drawn with
                                                        // BaseFonts.FaProSolid and coloured from the
                                                        // AdaptiveOrange resource, so it needs that font to
                                                        // be registered to render. Its default column is 0,
                                                        // the 20-unit column.
                                                        FontFamily = 
                                                        BaseFonts.FaProSolid,
                                                        Text = "\U0000f007",
                                                    }.Center().DynamicResource
                                                    (
                                                        Label.TextColorProperty,
                                                        nameof
                                                        (
                                                            AppColorResources.
                                                            AdaptiveOrange
                                                        )
                                                    ),
                                                    new AdaptiveLabel
                                                    {
                                                        FontFamily = 
                                                        AppFonts.DefaultRegular,
                                                        FormattedText = new FormattedString
                                                        {
                                                            Spans = 
                                                            {
                                                                new Span
                                                                {
                                                                }.Bind
                                                                (
                                                                    Span.TextProperty,
                                                                    "Name"
                                                                ),
                                                                new Span
                                                                {
                                                                    Text = " contributed "
                                                                },
                                                                new Span
                                                                {
                                                                }.Bind
                                                                (
                                                                    Span.TextProperty,
                                                                    "ContributionSummary"
                                                                )
                                                            }
                                                        }
                                                    }.Column(1).DynamicResource
                                                    (
                                                        Label.TextColorProperty,
                                                        nameof
                                                        (
                                                            AppColorResources.
                                                            AdaptiveLabelColor
                                                        )
                                                    )
                                                }
                                            };
                                        })
                                    }.Bind
                                    (
                                        ItemsView.ItemsSourceProperty,
                                        nameof(ViewModel.PersonAndContributionCollection),
                                        source: ViewModel
                                    ).Bind
                                    (
                                        VisualElement.HeightRequestProperty,
                                        nameof(ViewModel.ContributionSummaryCollHeight),
                                        source: ViewModel
                                    ).Row(2)
                                }
                            }.Row(1)
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Shows one horizontal row per person, bound to PersonAndContributionCollection, with a
        /// height bound to PersonAndContributionCollHeight. The list is placed 20 units below the
        /// bill inputs. Inside each row, SplitBillType moves elements between columns. In
        /// Percentage mode the currency label is parked in column 0 and hidden, the entry sits in
        /// column 2 and "%" in column 3. In any other mode the currency label sits in column 2, the
        /// entry in column 3, and "%" is parked in column 0 and hidden. Column 0 always keeps the
        /// icon and column 1 the name.
        /// </summary>
        private CollectionView PersonsBlock()
        {
            return new CollectionView
            {
                ItemsLayout = new LinearItemsLayout
                (
                    ItemsLayoutOrientation.Horizontal
                )
                {
                    ItemSpacing = 20
                },
                ItemTemplate = new DataTemplate(() =>
                {
                    // The column definitions come from ContributionsColumn rather than being fixed
                    // here, so the widths of columns 0–3 used by the converters below are decided
                    // in the view model. ColumnSpacing of 15 separates the icon, name, currency or
                    // entry, and the suffix.
                    return new Grid
                    {
                        ColumnSpacing = 15,
                        Children =
                        {
                            new IconFontFrame
                            {
                                // The person icon is a frame showing a font glyph in white on the
                                // AdaptiveOrange background. It has no Column call, so it stays in
                                // column 0, where the hidden currency label or hidden "%" label is
                                // also parked.
                                FrameButtonText = "\U0000e392",
                                FrameButtonTextColor = Color.White
                            }.DynamicResource
                            (
                                VisualElement.BackgroundColorProperty,
                                nameof(AppColorResources.AdaptiveOrange)
                            ),
                            new AdaptiveLabel
                            {
                                FontFamily = AppFonts.DefaultRegular
                            }.Bind
                            (
                                AdaptiveLabel.TextProperty, 
                                "Name"
                            ).Column(1).CenterVertical()                            
                            .DynamicResource
                            (
                                Label.TextColorProperty,
                                nameof(AppColorResources.AdaptiveLabelColor)
                            ),
                            new AdaptiveLabel
                            {
                                FontFamily = AppFonts.DefaultRegular
                            }.Center().Bind
                            (
                                AdaptiveLabel.TextProperty,
                                nameof(ViewModel.SelectedCurrency),
                                source: ViewModel
                            ).Bind
                            (
                                Grid.ColumnProperty, 
                                nameof(ViewModel.SplitBillType),
                                convert: (Enums.SplitBillType splitBillType) =>
                                {
                                    // Places the currency label before the entry in the
                                    // non-percentage modes. For example, Equal gives column 2,
                                    // with the entry in column 3; Percentage gives column 0, where
                                    // the label is also hidden by the next binding.
                                    return (splitBillType == Enums.
                                    SplitBillType.Percentage) ? 0 : 2;
                                },
                                source: ViewModel
                            ).Bind
                            (
                                AdaptiveLabel.IsVisibleProperty,
                                nameof(ViewModel.SplitBillType),
                                convert: (Enums.SplitBillType splitBillType) =>
                                {
                                    // The currency prefix is visible in every mode except
                                    // Percentage. There the "%" suffix is shown instead, so
                                    // exactly one of the two labels is visible at a time.
                                    return splitBillType != Enums.SplitBillType.Percentage;
                                },
                                source: ViewModel
                            ).DynamicResource
                            (
                                Label.TextColorProperty,
                                nameof(AppColorResources.AdaptiveLabelColor)
                            ),
                            new Frame
                            {
                                CornerRadius = 5,
                                HasShadow = false,
                                Padding = new Thickness(10, 0),
                                Content = new BorderlessEntry
                                {
                                    FontFamily = AppFonts.DefaultRegular,
                                    Keyboard = Keyboard.Numeric,
                                    MaxLength = 10,
                                    Margin = new Thickness(0, -5),
                                }.Bind
                                (
                                    Entry.TextProperty, 
                                    "Contribution"
                                ).Invoke
                                (
                                    (e) =>
                                    {
                                        // Each entry the template creates subscribes
                                        // ContributionChanged alongside its "Contribution"
                                        // binding, so the view model sees every edit together with
                                        // the sending entry. Entry.TextChanged also fires when the
                                        // binding itself pushes a new value into Text, so the
                                        // handler runs for view model updates as well as for
                                        // typing. It must cope with that, and with one
                                        // subscription per created item entry.
                                        e.TextChanged += ViewModel.ContributionChanged;
                                    }
                                ).Bind
                                (
                                    InputView.IsReadOnlyProperty, 
                                    nameof(ViewModel.SplitBillType),
                                    convert: (Enums.SplitBillType splitBillType) =>
                                    {
                                        // In Equal mode the contribution entries are read-only, so
                                        // amounts cannot be edited by hand there. In every other
                                        // mode the user can type a contribution, limited to 10
                                        // characters on a numeric keyboard.
                                        return splitBillType == Enums.SplitBillType.Equal;
                                    },
                                    source: ViewModel
                                )
                            }.Bind
                            (
                                Grid.ColumnProperty,
                                nameof(ViewModel.SplitBillType),
                                convert: (Enums.SplitBillType splitBillType) =>
                                {
                                    // The entry frame moves one column left in Percentage mode,
                                    // from 3 to 2, because no currency prefix occupies column 2
                                    // there. The "%" label then takes column 3 after it.
                                    return (splitBillType == Enums.
                                    SplitBillType.Percentage) ? 2 : 3;
                                },
                                source: ViewModel
                            ).DynamicResource
                            (
                                Entry.BackgroundColorProperty, 
                                nameof(BaseColorResources
                                .EntryFrameBackgroundColor)
                            ),
                            new AdaptiveLabel
                            {
                                FontFamily = AppFonts.DefaultRegular,
                                Text = "%"
                            }.Bind
                            (
                                Grid.ColumnProperty, 
                                nameof(ViewModel.SplitBillType),
                                convert: (Enums.SplitBillType splitBillType) =>
                                {
                                    // Mirrors the currency label placement: "%" goes to column 3
                                    // in Percentage mode and to column 0 otherwise, where it is
                                    // also hidden.
                                    return (splitBillType == Enums.
                                    SplitBillType.Percentage) ? 3 : 0;
                                },
                                source: ViewModel
                            ).Center()
                            .Bind
                            (
                                AdaptiveLabel.IsVisibleProperty,
                                nameof(ViewModel.SplitBillType),
                                convert: (Enums.SplitBillType splitBillType) =>
                                {
                                    // The "%" suffix is visible only in Percentage mode, the exact
                                    // inverse of the currency label's visibility binding.
                                    return splitBillType == Enums.SplitBillType.Percentage;
                                },
                                source: ViewModel
                            ).DynamicResource
                            (
                                Label.TextColorProperty,
                                nameof(AppColorResources.AdaptiveLabelColor)
                            ),
                        }
                    }.Bind
                    (
                        Grid.ColumnDefinitionsProperty,
                        nameof(ViewModel.ContributionsColumn),
                        source: ViewModel
                    );
                })
            }.Bind
            (
                ItemsView.ItemsSourceProperty,
                nameof(ViewModel.PersonAndContributionCollection),
                source: ViewModel
            ).Bind
            (
                VisualElement.HeightRequestProperty,
                nameof(ViewModel.PersonAndContributionCollHeight),
                source: ViewModel
            ).Margins(0, 20, 0, 0);
        }

        /// <summary>
        /// The view model is passed by reference to the base constructor, as that constructor
        /// requires. Header and footer settings are then applied here, before Build creates the
        /// inner content.
        /// </summary>
        public SplitBillPage(SplitBillPageViewModel viewModel) : base(ref viewModel)
        {
            // The footer is hidden, so this page shows only its heading area and inner content.
            this.IsFooterVisible = false;
            this.PageTitle = "Split Bill";
            // Adds one right-hand header icon. Its colour is bound to FavoriteBtnTextColor and a
            // tap runs ManipulateFavoriteBtnCmd. These bindings use the constructor's viewModel
            // parameter as their source.
            this.NavigationBarRightIcons = new List<PageHeadingIcon>
            {
                new PageHeadingIcon(Fonts.FontAwesomeSolid.Star, true).Bind
                (
                    PageHeadingIcon.IconColorProperty, 
                    nameof(viewModel.FavoriteBtnTextColor),
                    source: viewModel
                ).BindTapGesture
                (
                    nameof(viewModel.ManipulateFavoriteBtnCmd),
                    commandSource: viewModel
                )
            };
        }

        /// <summary>
        /// Composes the page from the three block builders. The order of the Add calls sets the
        /// vertical order: bill inputs on top, then persons, then the summary. Every call builds a
        /// fresh control tree, so calling Build again replaces the content with new controls and
        /// new TextChanged subscriptions.
        /// </summary>
        public override void Build()
        {
            var stackLayout = new StackLayout
            {
                Padding = new Thickness(40, 0)
            };
            stackLayout.Children.Add(BillCalculationBlock());
            stackLayout.Children.Add(PersonsBlock());
            stackLayout.Children.Add(ContributionSummaryBlock());
            // Assigning InnerContent hands the finished stack layout, with its 40-unit horizontal
            // padding, to the base page for display beneath its heading.
            this.InnerContent = stackLayout;
        }
    }
}
