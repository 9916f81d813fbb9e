/*
 * Builds the menu screen in code: a search bar, then titled sections of tappable rows that each
 * open a calculator or a unit converter through a command on the view model, then a message block
 * for searches that match nothing. Build lays out the stack in display order by calling one
 * private builder per section. Each builder returns a new ContentBlock and also stores it in a
 * field through Assign, so the page keeps a reference to every section it shows. Every binding
 * names the view model as its explicit source, so none of them depends on the page's
 * BindingContext. The search text, the clear and search commands, and the visibility of the
 * no-results block all come from the view model.
 */
using System.Collections.Generic;
using Constants;
using Cyvirex.Constants;
using Cyvirex.Renderers;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Grids.ArrowGrids;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using UnitsNet.Units;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Views.Menu
{
    public partial class MenuPage : HeadingFooterPage<MenuPageViewModel>
    {
        /// <summary>
        /// The constructor sets only heading state. The view tree is created later, in Build, and
        /// its bindings read from ViewModel.
        /// </summary>
        public MenuPage(MenuPageViewModel viewModel) : base(ref viewModel)
        {
            // The menu shows no back icon and always uses the fixed title "Menu".
            BackIconVisible = false;
            PageTitle = "Menu";
        }

        /* ----------------- */
        /* --- Functions --- */
        /* ----------------- */

        public override void Build()
        {
            // The platform is checked once here and used twice: for the side margin, and for
            // whether the search bar is wrapped in a Frame.
            var isAndroid = Device.RuntimePlatform == Device.Android;

            // These margins go to the first child of the stack after it is built. On Android that
            // child gets (15, 0, 15, 15), and on other platforms (6, 0, 6, 15). The bottom gap of
            // 15 is the same everywhere; only the left and right insets differ.
            var sideMargin = isAndroid ? 15 : 6;

            // Search Bar
            var searchBar = new BorderlessSearchBar
            {
                Placeholder = "Search for calculator or converter",
            }
            .Bind(BorderlessSearchBar.ClearCmdProperty, nameof(ViewModel.ClearSearchCmd), BindingMode.Default, source: ViewModel)
            .Bind(SearchBar.TextProperty, nameof(ViewModel.SearchQuery), BindingMode.Default, source: ViewModel)
            .Bind(SearchBar.SearchCommandProperty, nameof(ViewModel.SearchItemCmd), BindingMode.Default, source: ViewModel)
            .DynamicResources((BorderlessSearchBar.BackgroundColorProperty, AppColorResources.SearchBarBackgroundColor),
                                    (SearchBar.CancelButtonColorProperty, AppColorResources.SearchBarCancelButtonColor),
                                    (SearchBar.PlaceholderColorProperty, AppColorResources.SearchBarPlaceholderColor),
                                    (BorderlessSearchBar.SearchBarIconColorProperty, AppColorResources.SearchBarPlaceholderColor),
                                    (SearchBar.TextColorProperty, AppColorResources.SearchBarTextColor));

            // Children are listed in display order. After this assignment, the margin call at the
            // end of Build targets Children[0]: the Frame on Android, or the bare search bar
            // elsewhere. The search element must stay first, or the margin lands on a section
            // block instead. The cast to View gives both branches of the conditional one type. On
            // Android the Frame is transparent with no shadow, zero padding and a corner radius of
            // 10, and it holds the bar. The last block formats SearchQuery into its sentence; a
            // query of "xyz" reads "...contain the name 'xyz'...". The block is shown only while
            // IsEmptyBlockVisible is true.
            this.InnerContent = new ContentStack
                                {
                                    Children =
                                    {
                                         isAndroid
                                             ? new Frame
                                               {
                                                   BackgroundColor = Color.Transparent,
                                                   CornerRadius = 10,
                                                   HasShadow = false,
                                                   Padding = 0,
                                                   Content = searchBar,
                                               } // For View borderless
                                             : (View)searchBar,
                                         BasicCalculatorBlock(),
                                         FinanceCalculatorBlock(),
                                         PersonalCalculatorBlock(),
                                         CommonConverterBlock(),
                                         FinanceConverterBlock(),
                                         MeasurementConverterBlock(),
                                         PhysicsConverterBlock(),
                                         OtherConverterBlock(),
                                         new ContentBlock("Menu Items")
                                         {
                                             CustomFrame = new List<View>
                                             { 
                                                 new ContentBlockLabel()
                                                    .Bind(Label.TextProperty, nameof(ViewModel.SearchQuery), BindingMode.Default,
                                                            stringFormat: "Sorry, there are no calculators or converters that contain the name '{0}', please try again with another search string", source: ViewModel),
                                             }
                                         }.Bind(IsVisibleProperty, nameof(ViewModel.IsEmptyBlockVisible), BindingMode.Default, source: ViewModel),
                                    }
                                };

            ((ContentStack)InnerContent).Children[0]
                .Margins(sideMargin, 0, sideMargin, 15);
        }

        /// <summary>
        /// This section has a single row. Its dedicated command, OpenArithmeticCalcCmd, takes no
        /// tap parameter, unlike the converter rows. As in every builder here, the list ends with a
        /// ContentBlockEndSpacer and has no separator line after the last row.
        /// </summary>
        private ContentBlock BasicCalculatorBlock()
        {
            return
            new ContentBlock("Basic Calculator")
            {
                CustomFrame = new List<View>
                {
                    new ArrowGrid {
                        // Every row on this page gives ClassId the same string as LabelText; new
                        // rows keep that pattern.
                        ClassId = "Arithmetic Calculator",
                        IconText = "\uF1EC",
                        IconBackgroundColor = BaseIconColors.Asphalt,
                        LabelText = "Arithmetic Calculator",
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenArithmeticCalcCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            }.Assign(out _basicCalculatorBlock);
        }

        /// <summary>
        /// All four rows share one command, OpenUnitConverterCmd, and are told apart only by
        /// TapCommandParam, a UnitsNet unit enum type. For example, tapping Time sends
        /// typeof(DurationUnit), so the label and the type name need not match. Adding a converter
        /// here needs no new command, only another unit type.
        /// </summary>
        private ContentBlock CommonConverterBlock()
        {
            return
            new ContentBlock("Common Converters")
            {
                CustomFrame = new List<View>
                {
                    new ArrowGrid {
                        // Each row except the last is followed by a ContentBlockLine carrying the
                        // same ClassId as that row, so a row and its separator share an
                        // identifier. The final row, Time, is followed only by the end spacer.
                        ClassId = "Mass",
                        IconText = "\uF5CD",
                        IconBackgroundColor = BaseIconColors.Blue3,
                        LabelText = "Mass",
                        TapCommandParam = typeof(MassUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Mass",
                    },
                    new ArrowGrid {
                        ClassId = "Speed",
                        IconText = "\uF625",
                        IconBackgroundColor = BaseIconColors.Blue3,
                        LabelText = "Speed",
                        TapCommandParam = typeof(SpeedUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Speed",
                    },
                    new ArrowGrid {
                        ClassId = "Temperature",
                        IconText = "\uF2C9",
                        IconBackgroundColor = BaseIconColors.Blue3,
                        LabelText = "Temperature",
                        TapCommandParam = typeof(TemperatureUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Temperature",
                    },
                    new ArrowGrid {
                        ClassId = "Time",
                        IconText = "\uF017",
                        IconBackgroundColor = BaseIconColors.Blue3,
                        LabelText = "Time",
                        TapCommandParam = typeof(DurationUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            }.Assign(out _commonConverterBlock);
        }

        /// <summary>
        /// The three finance calculators each bind their own command with no parameter. A new
        /// calculator row here needs a matching command on the view model, not a unit type. All
        /// three share the green icon background.
        /// </summary>
        private ContentBlock FinanceCalculatorBlock()
        {
            return
            new ContentBlock("Finance Calculators")
            {
                CustomFrame = new List<View>
                {
                    new ArrowGrid {
                        // The rows appear in this order: Discount, Interest, Split Bill. Discount
                        // and Interest each have a separator line with their ClassId, and Split
                        // Bill closes with the spacer.
                        ClassId = "Discount",
                        IconText = "\uF02B",
                        IconBackgroundColor = BaseIconColors.Green,
                        LabelText = "Discount",
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenDiscountCalcCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Discount",
                    },
                    new ArrowGrid {
                        ClassId = "Interest",
                        IconText = "\uE529",
                        IconBackgroundColor = BaseIconColors.Green,
                        LabelText = "Interest",
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenInterestCalcCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Interest",
                    },
                    new ArrowGrid {
                        ClassId = "Split Bill",
                        IconText = "\uE1F1",
                        IconBackgroundColor = BaseIconColors.Green,
                        LabelText = "Split Bill",
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenSplitBillCalcCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            }.Assign(out _financeCalculatorBlock);
        }

        /// <summary>
        /// This is the only converter section with one row. Its parameter is
        /// Enums.CurrencyConverterUnit, an enum of the app rather than of UnitsNet. It still goes
        /// through OpenUnitConverterCmd, so that command receives unit types from both sources.
        /// </summary>
        private ContentBlock FinanceConverterBlock()
        {
            return
            new ContentBlock("Finance Converter")
            {
                CustomFrame = new List<View>
                {
                    new ArrowGrid {
                        // The icon uses the same green as the finance calculators, not the Blue3
                        // of the common converters or the Wisteria of the other converter
                        // sections.
                        ClassId = "Currency Converter",
                        IconText = "\uE528",
                        IconBackgroundColor = BaseIconColors.Green,
                        LabelText = "Currency Converter",
                        TapCommandParam = typeof(Enums.CurrencyConverterUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            }.Assign(out _financeConverterBlock);
        }

        /// <summary>
        /// There are four UnitsNet-backed rows: AreaUnit, DensityUnit, LengthUnit and VolumeUnit,
        /// each sent as the tap parameter to OpenUnitConverterCmd. All use the Wisteria background.
        /// </summary>
        private ContentBlock MeasurementConverterBlock()
        {

            return
            new ContentBlock("Measurement Converters")
            {
                CustomFrame = new List<View>
                {
                    new ArrowGrid {
                        // Area and Density carry the same IconText, so within this section only
                        // the label and ClassId tell them apart on screen.
                        ClassId = "Area",
                        IconText = "\uF1B2",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Area",
                        TapCommandParam = typeof(AreaUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Area",
                    },
                    new ArrowGrid {
                        ClassId = "Density",
                        IconText = "\uF1B2",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Density",
                        TapCommandParam = typeof(DensityUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Density",
                    },
                    new ArrowGrid {
                        ClassId = "Length",
                        IconText = "\uF61C",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Length",
                        TapCommandParam = typeof(LengthUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Length",
                    },
                    new ArrowGrid {
                        ClassId = "Volume",
                        IconText = "\uF6E1",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Volume",
                        TapCommandParam = typeof(VolumeUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            }.Assign(out _measurementConverterBlock);
        }

        /// <summary>
        /// At six rows, this is the largest section. Five rows pass UnitsNet types. Number System
        /// passes Enums.NumberSystemUnit, another app enum handled by the same
        /// OpenUnitConverterCmd. Labels and types differ for Data, which sends
        /// typeof(InformationUnit), so a search for the label will not find its type name.
        /// </summary>
        private ContentBlock OtherConverterBlock()
        {

            return
            new ContentBlock("Other Converters")
            {
                CustomFrame = new List<View>
                {
                    new ArrowGrid {
                        // BitRateUnit is the UnitsNet spelling. Bitrate and Data share the same
                        // IconText, while Number System uses the plain character "7" as its icon
                        // text instead of an escape.
                        ClassId = "Bitrate",
                        IconText = "\uE33B",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Bitrate",
                        TapCommandParam = typeof(BitRateUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Bitrate",
                    },
                    new ArrowGrid {
                        ClassId = "Capacitance",
                        IconText = "\uF0E7",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Capacitance",
                        TapCommandParam = typeof(CapacitanceUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Capacitance",
                    },
                    new ArrowGrid {
                        ClassId = "Data",
                        IconText = "\uE33B",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Data",
                        TapCommandParam = typeof(InformationUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Data",
                    },
                    new ArrowGrid {
                        ClassId = "Entropy",
                        IconText = "\uE00C",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Entropy",
                        TapCommandParam = typeof(EntropyUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Entropy",
                    },
                    new ArrowGrid {
                        ClassId = "Number System",
                        IconText = "7",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Number System",
                        TapCommandParam = typeof(Enums.NumberSystemUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Number System",
                    },
                    new ArrowGrid {
                        ClassId = "Torque",
                        IconText = "\uE4BB",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Torque",
                        TapCommandParam = typeof(TorqueUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            }.Assign(out _otherConverterBlock);
        }

        /// <summary>
        /// There are two personal calculators: BMI with OpenBMICalcCmd and Age with OpenAgeCalcCmd.
        /// Like the other calculator rows, they pass no parameter and differ only in the bound
        /// command. Both use the pink background.
        /// </summary>
        private ContentBlock PersonalCalculatorBlock()
        {
            return
            new ContentBlock("Personal Calculators")
            {
                CustomFrame = new List<View>
                {
                    new ArrowGrid {
                        // BMI is followed by its separator line. Age, the last row, is followed by
                        // the end spacer.
                        ClassId = "BMI",
                        IconText = "\uF496",
                        IconBackgroundColor = BaseIconColors.Pink,
                        LabelText = "BMI",
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenBMICalcCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "BMI",
                    },
                    new ArrowGrid {
                        ClassId = "Age",
                        IconText = "\uF1FD",
                        IconBackgroundColor = BaseIconColors.Pink,
                        LabelText = "Age",
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenAgeCalcCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            }.Assign(out _personalCalculatorBlock);
        }

        /// <summary>
        /// There are six UnitsNet-backed rows, from Acceleration to Pressure, all using
        /// OpenUnitConverterCmd with Wisteria icons. Tapping Pressure, for example, sends
        /// typeof(PressureUnit), and the view model opens the converter from that type.
        /// </summary>
        private ContentBlock PhysicsConverterBlock()
        {
            return
            new ContentBlock("Physics Converters")
            {
                CustomFrame = new List<View>
                {
                    new ArrowGrid {
                        // Several rows here reuse IconText values from other rows. Electric
                        // Current, Energy and Power share one, and Acceleration and Pressure share
                        // the one used by Speed. Rows are distinguished by label, ClassId and unit
                        // type.
                        ClassId = "Acceleration",
                        IconText = "\uF625",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Acceleration",
                        TapCommandParam = typeof(AccelerationUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Acceleration",
                    },
                    new ArrowGrid {
                        ClassId = "Electric Current",
                        IconText = "\uF0E7",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Electric Current",
                        TapCommandParam = typeof(ElectricCurrentUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Electric Current",
                    },
                    new ArrowGrid {
                        ClassId = "Energy",
                        IconText = "\uF0E7",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Energy",
                        TapCommandParam = typeof(EnergyUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Energy",
                    },
                    new ArrowGrid {
                        ClassId = "Force",
                        IconText = "\uF6F0",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Force",
                        TapCommandParam = typeof(ForceUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Force",
                    },
                    new ArrowGrid {
                        ClassId = "Power",
                        IconText = "\uF0E7",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Power",
                        TapCommandParam = typeof(PowerUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockLine {
                        ClassId = "Power",
                    },
                    new ArrowGrid {
                        ClassId = "Pressure",
                        IconText = "\uF625",
                        IconBackgroundColor = BaseIconColors.Wisteria,
                        LabelText = "Pressure",
                        TapCommandParam = typeof(PressureUnit),
                    }.Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.OpenUnitConverterCmd), BindingMode.Default, source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            }.Assign(out _physicsConverterBlock);
        }
    }
}
