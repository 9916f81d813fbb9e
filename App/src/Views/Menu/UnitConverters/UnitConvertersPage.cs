/*
 * Builds the unit-converter screen in code. The screen has two equation rows, each paired with a
 * tappable unit frame, a calculator keypad, and a blurred overlay shown while currency data is
 * fetched. Every control is bound to the view model: taps go to its commands, and tappability,
 * texts and colours come from its properties. The unit type given to the constructor is stored on
 * the view model as PassedUnit. The keypad builders read it to decide whether letter buttons
 * appear and whether one keypad button is disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants;
using Enums;
using LiveSharp;
using Cyvirex.Templates.Icons;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Templates.Buttons;
using Templates.Buttons.NewCalculatorButtons;
using Templates.Frames;
using NewCalculatorButtons = Templates.Buttons.NewCalculatorButtons;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Constants.AppColorResources;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Views.Menu.UnitConverters;

#region setupPage
public partial class UnitConvertersPage : HeadingFooterPage<UnitConvertersPageViewModel>
{
    /// <summary>
    /// Builds the standard keypad and wires all-clear, digit, decimal point and delete to the view
    /// model's commands. Each button from 2 to 9 then gets its own tappability binding, so the view
    /// model can enable only the digits valid for the current unit.
    /// </summary>
    private NewCalculatorButtons.DigitsBlock BaseCalculatorDigits()
    {
        // Setting IsStandardDigitsBlock in the initializer means the block's layout settings are
        // applied before any binding is attached.
        var digitsBlock = new NewCalculatorButtons.DigitsBlock
        {
            IsStandardDigitsBlock = true,
        }.Bind(NewCalculatorButtons.DigitsBlock.AllClearCmdProperty, nameof(ViewModel.AllClearCmd), source: ViewModel)
        .Bind(NewCalculatorButtons.DigitsBlock.CalcBtnTapCmdProperty, nameof(ViewModel.DigitTappedCmd), source: ViewModel)
        .Bind(NewCalculatorButtons.DigitsBlock.DecimalPointTapCmdProperty, nameof(ViewModel.AppendDecimalPointCmd), source: ViewModel)
        .Bind(NewCalculatorButtons.DigitsBlock.DeleteCmdProperty, nameof(ViewModel.DeleteCmd), source: ViewModel);

        // For number-system units the child at index 13 is made untappable with a fixed value
        // rather than a binding. This depends on the child order of DigitsBlock staying the same.
        if (ViewModel.PassedUnit == typeof(NumberSystemUnit))
            ((BaseCalculatorButton)digitsBlock.Children[13]).IsTappable = false;
        
        // Cast requires every child of the block to be a BaseCalculatorButton; otherwise
        // enumeration throws InvalidCastException. "0", "00" and "1" are excluded, so they get no
        // tappability binding and keep their default.
        var intButtons = digitsBlock.Children
            .Cast<BaseCalculatorButton>()
            .Where(e => int.TryParse(e.Text, out _) && e.Text is not ("0" or "00" or "1"));
        
        // The query is lazy, so the children are parsed and filtered here, when the loop
        // enumerates them.
        foreach (var button in intButtons)
        {
            // Maps the button text to the matching view-model property name; for example, a button
            // showing "7" is bound to Number7Interactivity. Any other integer text that passes the
            // filter, such as "10", reaches the default arm and throws ArgumentException.
            var property = button.Text switch
            {
                "2" => nameof(ViewModel.Number2Interactivity),
                "3" => nameof(ViewModel.Number3Interactivity),
                "4" => nameof(ViewModel.Number4Interactivity),
                "5" => nameof(ViewModel.Number5Interactivity),
                "6" => nameof(ViewModel.Number6Interactivity),
                "7" => nameof(ViewModel.Number7Interactivity),
                "8" => nameof(ViewModel.Number8Interactivity),
                "9" => nameof(ViewModel.Number9Interactivity),
                _ => throw new ArgumentException($"{button.Text} is not supported")
            };

            // Binding to the view model, rather than setting a value once, lets a digit's
            // tappability change whenever the view model raises a change for that property.
            button.Bind(BaseCalculatorButton.IsTappableProperty, property, source: ViewModel);
            
        }
        
        // The block is returned with all its bindings in place, ready to be added to DigitsBlock's
        // stack.
        return digitsBlock;
    }
}
#endregion

#region letter row

public partial class UnitConvertersPage
{
    /// <summary>
    /// Stacks the keypad vertically, putting the letter grid above the digits only when the
    /// converter works on number systems.
    /// </summary>
    private StackLayout DigitsBlock()
    {
        var digitsBlock = new StackLayout();
        
        // The type is compared for exact equality, so a subclass of NumberSystemUnit would not get
        // the letter row.
        if(ViewModel.PassedUnit == typeof(NumberSystemUnit))
            digitsBlock.Children.Add(LettersBlock());

        digitsBlock.Children.Add(BaseCalculatorDigits());

        return digitsBlock;
    }
    
    /// <summary>
    /// Lays out a two-column grid: unit frames sit in the Auto-width column, and equations fill the
    /// Star column and are right-aligned. The two Star rows share the height equally. The Auto
    /// third row holds the currency message across both columns. Tapping a unit frame sends
    /// EquationArea.Top or Bottom to ChangeUnitCmd. Tapping an equation label sends the same area
    /// to ChangeSelectedEquationCmd.
    /// </summary>
    private Grid EquationsBlock() =>
        new Grid
        {
            ColumnDefinitions = Columns.Define(Auto, Star),
            RowDefinitions = Rows.Define(Star, Star, Auto),
            Children =
            {
                new UnitFrame()
                    .TapGesture(e => e.Bind("ChangeUnitCmd", source: ViewModel).CommandParameter = EquationArea.Top)
                    .Bind(UnitFrame.UnitProperty, nameof(ViewModel.FirstEquationSIUnit), source: ViewModel)
                    .CenterExpandVertical()
                    .Start()
                ,
                
                new UnitFrame()
                    .TapGesture(e => e.Bind("ChangeUnitCmd", source: ViewModel).CommandParameter = EquationArea.Bottom)
                    .Bind(UnitFrame.UnitProperty, nameof(ViewModel.SecondEquationSIUnit), source: ViewModel)
                    .CenterExpandVertical()
                    .Start()
                    .Row(1)
                ,
                
                new AdaptiveLabel
                {
                    FontFamily = AppFonts.DefaultRegular,
                    ShouldAdjustFontSizeToFitWidth = true
                }
                    .Bind(Label.TextProperty,  nameof(ViewModel.FirstEquation), source: ViewModel)
                    .Bind(Label.TextColorProperty, nameof(ViewModel.FirstEquationTxtColor), source: ViewModel)
                    .FontSize(26)
                    .CenterExpandVertical()
                    .End()
                    .Column(1)
                    .TapGesture(e => e.Bind("ChangeSelectedEquationCmd", source: ViewModel).CommandParameter = EquationArea.Top)
                ,
                
                new AdaptiveLabel
                {
                    FontFamily = AppFonts.DefaultRegular,
                    ShouldAdjustFontSizeToFitWidth = true
                }
                    .Bind(Label.TextProperty, nameof(ViewModel.SecondEquation), source: ViewModel)
                    .Bind(Label.TextColorProperty, nameof(ViewModel.SecondEquationTxtColor), source: ViewModel)
                    .FontSize(26)
                    .CenterExpandVertical()
                    .End()
                    .Column(1)
                    .Row(1)
                    .TapGesture(e => e.Bind("ChangeSelectedEquationCmd", source: ViewModel).CommandParameter = EquationArea.Bottom)
                ,
                
                new AdaptiveLabel
                {
                    FontFamily = AppFonts.DefaultRegular,
                }
                    .Bind(VisualElement.IsVisibleProperty, nameof(ViewModel.IsCurrencyConversionMessageVisible), source: ViewModel)
                    .Bind(Label.TextProperty, nameof(ViewModel.CurrencyConversionMessage), source: ViewModel)
                    .CenterVertical()
                    .Start()
                    .ColumnSpan(2)
                    .Row(2)
                    .DynamicResource(Label.TextColorProperty, AdaptiveLabelColor)
            }
        };
    
    /// <summary>
    /// Builds a 5×2 grid of letter keys, with A–E in the first row and F–J in the second. Each key
    /// has its own interactivity binding but shares DigitTappedCmd with the numeric keys.
    /// </summary>
    private Grid LettersBlock()
    {
        // With five Star columns, each letter key gets one fifth of the available width.
        return new Grid()
        {
            ColumnDefinitions = Columns.Define(Star, Star, Star, Star, Star),
            RowDefinitions = Rows.Define(Auto, Auto),
            Children =
            {
                new BaseCalculatorButton
                {
                    // The CommandParameter matches the label, so DigitTappedCmd receives the
                    // letter itself, just as digit keys pass their digit.
                    CommandParameter = "A",
                    Text = "A",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterAInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel),
                
                new BaseCalculatorButton
                {
                    CommandParameter = "B",
                    Text = "B",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterBInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel)
                    .Column(1),
                
                new BaseCalculatorButton
                {
                    CommandParameter = "C",
                    Text = "C",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterCInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel)
                    .Column(2),
                
                new BaseCalculatorButton
                {
                    CommandParameter = "D",
                    Text = "D",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterDInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel)
                    .Column(3),
                
                new BaseCalculatorButton
                {
                    CommandParameter = "E",
                    Text = "E",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterEInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel)
                    .Column(4),
                
                new BaseCalculatorButton
                {
                    CommandParameter = "F",
                    Text = "F",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterFInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel)
                    .Row(1),
                
                new BaseCalculatorButton
                {
                    CommandParameter = "G",
                    Text = "G",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterGInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel)
                    .Column(1)
                    .Row(1),
                
                new BaseCalculatorButton
                {
                    CommandParameter = "H",
                    Text = "H",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterHInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel)
                    .Column(2)
                    .Row(1),
                
                new BaseCalculatorButton
                {
                    CommandParameter = "I",
                    Text = "I",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterIInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel)
                    .Column(3)
                    .Row(1),
                
                new BaseCalculatorButton
                {
                    CommandParameter = "J",
                    Text = "J",
                    CalculatorButtonType = CalculatorButtonType.Digits
                }
                    .Bind(BaseCalculatorButton.IsTappableProperty, nameof(ViewModel.LetterJInteractivity), source: ViewModel)
                    .Bind(Button.CommandProperty, "DigitTappedCmd", source: ViewModel)
                    .Column(4)
                    .Row(1)
            }
        };
    }

    /// <summary>
    /// Builds an overlay shown while currency rates are being fetched. A half-transparent
    /// acrylic-blur frame sits under a centred spinner and message. Both children share the grid's
    /// single cell, so the stack is drawn over the frame.
    /// </summary>
    private Grid LoadingView()
    {
        var loadingView = new Grid
        {
            Children =
            {
                new Sharpnado.MaterialFrame.MaterialFrame
                {
                    // Clipping keeps the blur effect inside the frame's bounds, and the 0.5
                    // opacity lets the page behind remain faintly visible.
                    HasShadow = false,
                    IsClippedToBounds = true,
                    MaterialTheme =  Sharpnado.MaterialFrame.MaterialFrame.Theme.AcrylicBlur,
                    Opacity = 0.5,
                }.DynamicResource(Sharpnado.MaterialFrame.MaterialFrame.MaterialBlurStyleProperty, MaterialFrameBlurStyle),
            
                new StackLayout
                {
                    Children =
                    {
                        new ActivityIndicator
                            {
                                // The spinner is started here and never stopped; it is hidden by
                                // the overlay's visibility binding.
                                IsRunning = true,
                            }
                            .DynamicResource(ActivityIndicator.ColorProperty, AdaptiveOrange),
                        
                        
                        new AdaptiveLabel
                        {
                            FontFamily = AppFonts.DefaultRegular,
                            Text = "Fetching the latest currency data...",
                        }
                            .DynamicResource(Label.TextColorProperty, AdaptiveLabelColor)
                    }
                }.Center()
            }
        };

        // The -20 horizontal padding set here is replaced by the -40 applied in Build.
        loadingView
            .Fill()
            .Padding(-20, 0)
            .Bind(VisualElement.IsVisibleProperty, nameof(ViewModel.IsFetchingCurrencyConversionData), source: ViewModel);

        return loadingView;
    }
}
#endregion

#region page setup
public partial class UnitConvertersPage 
{
    /// <summary>
    /// GetViewModel hands the unit type to the view model before the base constructor builds the
    /// page. The star adds or removes the converter from the favourites.
    /// </summary>
    public UnitConvertersPage(UnitConvertersPageViewModel viewModel, Type unitType) : base(GetViewModel(viewModel, unitType))
    {
        // This screen hides the footer. The title comes from the view model's converter name.
        IsFooterVisible = false;
        PageTitle = viewModel.ConverterName;
        // The icon colour is bound to FavoriteBtnTextColor, so the star can reflect the favourite
        // state whenever the view model updates that property.
        NavigationBarRightIcons = new List<PageHeadingIcon>
        {
            new PageHeadingIcon(Fonts.FontAwesomeSolid.Star, true)
                .Bind(PageHeadingIcon.IconColorProperty, nameof(viewModel.FavoriteBtnTextColor), source: viewModel)
                .BindTapGesture(nameof(viewModel.ManipulateFavoriteCmd), viewModel)
        };
    }

    /// <summary>
    /// Assembles the page grid. The equations take a fixed 200-unit top row, and the keypad is
    /// centred in the remaining Star row. The loading overlay spans both rows and is added last, so
    /// it is drawn above the rest.
    /// </summary>
    public override void Build()
    {
        // The overlay's -40 horizontal padding offsets this 40-unit padding, letting its content
        // reach the page edges.
        var grid = new Grid
        {
            Padding = new Thickness(40, 0),
            RowDefinitions = Rows.Define(200, Star),
            Children =
            {
                EquationsBlock(),
                DigitsBlock().CenterExpandVertical().Row(1),
                LoadingView().RowSpan(2).Padding(-40,0)
            }
        };
        
        InnerContent = grid;
    }

    /// <summary>
    /// Sets PassedUnit on the view model and returns the same instance, so the value can be
    /// assigned inside the base-constructor call.
    /// </summary>
    private static UnitConvertersPageViewModel GetViewModel(UnitConvertersPageViewModel vm, Type unitType)
    {
        vm.PassedUnit = unitType;
        
        return vm;
    }
}
#endregion
