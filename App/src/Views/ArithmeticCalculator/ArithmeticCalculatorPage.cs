/*
 * Builds a calculator screen whose every key forwards to a command on the page's view model, with
 * an upper panel showing the view model's equation and answer. Build puts that panel in the top 40
 * percent of the inner content and a five-by-five key grid in the rest. In the grid, a DigitsBlock
 * fills the lower-left three columns and two lists of buttons fill the top row and the right two
 * columns. Most keys share CalculatorButtonTappedCmd and tell themselves apart only by their
 * CommandParameter string. Equals, favorite, all-clear and delete each bind their own command.
 */
using System.Collections.Generic;
using Constants;
using Enums;
using LiveSharp;
using Cyvirex.Constants;
using Cyvirex.Templates.Labels;
using Templates.Buttons.NewCalculatorButtons;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Views.ArithmeticCalculator
{
    /// <summary>
    /// The bindings in this page use the ViewModel from the base class as their explicit source, so
    /// they read that instance rather than the BindingContext.
    /// </summary>
    public class ArithmeticCalculatorPage : HeadingFooterPage<ArithmeticCalculatorPageViewModel>
    {
        #region Constructor
        /// <summary>
        /// The view model is handed to the base constructor, which is where the ViewModel used by
        /// every binding below comes from.
        /// </summary>
        public ArithmeticCalculatorPage(ArithmeticCalculatorPageViewModel viewModel) : base(ref viewModel)
        {
            // These are only header and footer settings on the base page; the content itself is
            // created in Build.
            BackIconVisible = false;
            PageTitle = "Calculator";
            IsFooterVisible = true;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Replaces InnerContent as a whole, so each call builds a fresh control tree and fresh
        /// bindings.
        /// </summary>
        public override void Build()
        {
            // The 0.4 and 0.6 star rows split the height that is left after padding, so the
            // display panel stays smaller than the keypad on any screen size.
            InnerContent = new Grid
            {
                Padding = new Thickness(20, 0),
                RowDefinitions = Rows.Define
                (
                    Stars(.4),
                    Stars(.6)
                ),
                Children =
                {
                    EquationBlock(),
                    KeysBlock().Row(1)
                }
            };
        }
        #endregion

        #region Methods
        /// <summary>
        /// Assembles the keypad in a 5x5 star grid, so all cells share the same width and the same
        /// height.
        /// </summary>
        Grid KeysBlock()
        {
            // The DigitsBlock takes columns 0 to 2 and rows 1 to 4, which leaves row 0 for
            // SpecialFunctions and columns 3 and 4 for Operations. Its digit taps and its decimal
            // point are bound to the same command.
            var grid = new Grid
            {
                ColumnDefinitions = Columns.Define
                    (
                        Star,
                        Star,
                        Star,
                        Star,
                        Star
                    ),
                RowDefinitions = Rows.Define
                    (
                        Star,
                        Star,
                        Star,
                        Star,
                        Star
                    ),
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new DigitsBlock { IsStandardDigitsBlock = false }
                        .Bind(DigitsBlock.CalcBtnTapCmdProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
                        .Bind(DigitsBlock.DecimalPointTapCmdProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
                    .ColumnSpan(3)
                    .Row(1)
                    .RowSpan(4)
                }
            };

            #region Categorized Calculator Buttons
            // These five buttons set no Row, so they all fall into row 0. The first one sets no
            // Column either, so it lands in column 0.
            foreach (var button in SpecialFunctions())
                grid.Children.Add(button);

            // Adding the two lists after the DigitsBlock is safe only because their cells never
            // overlap it. If a button were moved into columns 0 to 2 of rows 1 to 4, it would be
            // drawn over the digits.
            foreach (var button in Operations())
                grid.Children.Add(button);
            #endregion

            // The grid is centered vertically, so it keeps its natural height and leaves space
            // above and below it inside its 0.6 row.
            return grid;
        }

        /// <summary>
        /// The top display stacks nothing; a row FlexLayout with SpaceAround shares a ScrollView
        /// between the equation and the answer. The background is a dynamic resource on both the
        /// Frame and the FlexLayout, so both follow theme changes.
        /// </summary>
        Frame EquationBlock() => new Frame()
        {
            Padding = new Thickness(10, 10, 10, 0),
            CornerRadius = 10,
            HasShadow = false,
            Content = new ScrollView
            {
                Content = new FlexLayout
                {
                    Direction = FlexDirection.Row,
                    JustifyContent = FlexJustify.SpaceAround,
                    Children =
                    {
                        new AdaptiveLabel
                        {
                            // The equation label has a fixed base size of 30. The answer label
                            // instead takes its size from AnswerFontSize, is held to one line, and
                            // aligns to the end and bottom of the flex row.
                            FontFamily = AppFonts.DefaultRegular,
                            FontSize = 30,
                            ShouldAdjustFontSizeToFitWidth = true
                        }.Bind(Label.TextProperty, nameof(ArithmeticCalculatorPageViewModel.Equation), source: ViewModel)
                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor),

                        new AdaptiveLabel
                        {
                            FontFamily = AppFonts.DefaultRegular,
                            ShouldAdjustFontSizeToFitWidth = true,
                            MaxLines = 1
                        }.Bind(Label.TextProperty, nameof(ArithmeticCalculatorPageViewModel.Answer), source: ViewModel)
                        .Bind(Label.FontSizeProperty, nameof(ArithmeticCalculatorPageViewModel.AnswerFontSize), source: ViewModel)
                        .AlignSelf(FlexAlignSelf.End).Bottom()
                        .DynamicResource(Label.TextColorProperty, AppColorResources.AdaptiveLabelColor),
                    }
                }.DynamicResource(BackgroundColorProperty, AppColorResources.EquationFrameBgColor)
            }


        }.DynamicResource(BackgroundColorProperty, AppColorResources.EquationFrameBgColor);

        /// <summary>
        /// The capacity of 7 matches the seven buttons listed. The first six send their symbol
        /// through CalculatorButtonTappedCmd. The equals button sets no parameter and binds
        /// GetAnswerCmd, so it spans columns 3 and 4 of the last row.
        /// </summary>
        List<BaseCalculatorButton> Operations() => new List<BaseCalculatorButton>(7)
        {
            new BaseCalculatorButton{
                // Text is an icon glyph shown in the FaProSolid font. The plain character in
                // CommandParameter is what the view model receives, so changing the glyph does not
                // change the input.
                CalculatorButtonType = CalculatorButtonType.Special1,
                CommandParameter = "√",
                Text = "\uF697"
            }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
             .Column(3)
             .Row(1)
             .Font(size: 25, family: BaseFonts.FaProSolid),

            new BaseCalculatorButton{
                CalculatorButtonType = CalculatorButtonType.Special1,
                CommandParameter = "^",
                Text = "\uF077"
            }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
            .Column(4)
            .Row(1)
            .Font(size: 25, family: BaseFonts.FaProSolid),

            new BaseCalculatorButton{
                CalculatorButtonType = CalculatorButtonType.Special1,
                CommandParameter = "÷",
                Text = "\uF529"
            }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
            .Column(3)
            .Row(2)
            .Font(size: 25, family: BaseFonts.FaProSolid),

            new BaseCalculatorButton{
                CalculatorButtonType = CalculatorButtonType.Special1,
                CommandParameter = "x",
                Text = "\uF00D"
            }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
            .Column(4)
            .Row(2)
            .Font(size: 25, family: BaseFonts.FaProSolid),

            new BaseCalculatorButton{
                CalculatorButtonType = CalculatorButtonType.Special1,
                CommandParameter = "-",
                Text = "\uF068"
            }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
            .Column(3)
            .Row(3)
            .Font(size: 25, family: BaseFonts.FaProSolid),

            new BaseCalculatorButton{
                CalculatorButtonType = CalculatorButtonType.Special1,
                CommandParameter = "+",
                Text = "+",
            }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
            .Column(4)
            .Row(3)
            .Font(size: 25, family: BaseFonts.FaProSolid),

            new BaseCalculatorButton{
                CalculatorButtonType = CalculatorButtonType.Special1,
                IsBoxed = false,
                Text = "="
            }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.GetAnswerCmd), source: ViewModel)
            .Column(3)
            .ColumnSpan(2)
            .Row(4)
            .Font(size: 25, family: BaseFonts.FaProSolid)
        };

        /// <summary>
        /// The capacity of 5 matches the five buttons. Parentheses go through the shared tap
        /// command as literal characters. The star binds both its command and its text color to
        /// favorite state in the view model, and AC and delete each call their own command.
        /// </summary>
        List<BaseCalculatorButton> SpecialFunctions() => new List<BaseCalculatorButton>(5)
        {
            //*SECTION: ()
            new BaseCalculatorButton{
                // The parentheses use the Digits style even though they are not digits, so they
                // look like the number keys; the type here affects only appearance and not what is
                // sent.
                CalculatorButtonType = CalculatorButtonType.Digits,
                CommandParameter = "(",
                Text = "("
            }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
             .Font(size: 25, family: BaseFonts.FaProSolid),
                
            new BaseCalculatorButton{
                CalculatorButtonType = CalculatorButtonType.Digits,
                CommandParameter = ")",
                Text = ")"
            }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.CalculatorButtonTappedCmd), source: ViewModel)
             .Column(1)
             .Font(size: 25, family: BaseFonts.FaProSolid),


            //*SECTION: Add to Favorites
            new BaseCalculatorButton{ CalculatorButtonType = CalculatorButtonType.Digits, Text = Fonts.FontAwesomeSolid.Star }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.ManipulateFavoriteCmd), source: ViewModel)
                .Bind(Button.TextColorProperty, nameof(ArithmeticCalculatorPageViewModel.FavoriteBtnTextColor), source: ViewModel)
                .Column(2)
                .Font(size: 25, family: BaseFonts.FaProSolid),

            new BaseCalculatorButton{ CalculatorButtonType = CalculatorButtonType.Special1, FontSize = 25, Text = "AC" }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.AllClearCmd), source: ViewModel)
                .Column(3),

            new BaseCalculatorButton{ CalculatorButtonType = CalculatorButtonType.Special2, Text = "\uF55A" }.Bind(Button.CommandProperty, nameof(ArithmeticCalculatorPageViewModel.DeleteEquationCmd), source: ViewModel)
                .Column(4)
                .Font(size: 25, family: BaseFonts.FaProRegular)
        };
        #endregion
    }
}
