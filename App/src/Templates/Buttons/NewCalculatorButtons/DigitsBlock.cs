/*
 * A calculator keypad grid that exposes four command properties and rebuilds its buttons whenever
 * IsStandardDigitsBlock changes. Each generated button binds its Command to one of those
 * properties on this grid, so commands assigned to the grid reach every button. The standard
 * layout uses four columns, with AC filling rows 0–1 and delete filling rows 2–3 of column 3.
 * Otherwise there are three columns holding only digits. In both layouts, the rows 7 8 9, 4 5 6, 1
 * 2 3 and 0 00 . fill columns 0–2 from top to bottom. Children are added only in the
 * property-changed callback, so the grid stays empty until IsStandardDigitsBlock receives a value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Cyvirex.Constants;
using Templates.Buttons.NewCalculatorButtons;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Templates.Buttons.NewCalculatorButtons
{
    public class DigitsBlock : Grid
    {        
        /// <summary>
        /// The buttons bind to this property by its name, with the grid as the binding source, so
        /// replacing the command updates the buttons that use it.
        /// </summary>
        public static readonly BindableProperty AllClearCmdProperty =
            BindableProperty.Create(nameof(AllClearCmd), typeof(ICommand), typeof(DigitsBlock));

        public ICommand AllClearCmd
        {
            set
            {
                // Assigning the command that is already set returns early, so no PropertyChanged
                // is raised for a repeat.
                if (Equals(this.AllClearCmd, value))
                    return;

                this.SetValue(DigitsBlock.AllClearCmdProperty, value);
                this.OnPropertyChanged(nameof(this.AllClearCmd));
            }
            get => (ICommand)this.GetValue(DigitsBlock.AllClearCmdProperty);
        }

        public static readonly BindableProperty CalcBtnTapCmdProperty =
            BindableProperty.Create(nameof(CalcBtnTapCmd), typeof(ICommand), typeof(DigitsBlock));

        public ICommand CalcBtnTapCmd
        {
            set
            {
                if (Equals(this.CalcBtnTapCmd, value))
                    return;

                this.SetValue(DigitsBlock.CalcBtnTapCmdProperty, value);
                this.OnPropertyChanged(nameof(this.CalcBtnTapCmd));
            }
            get => (ICommand)this.GetValue(DigitsBlock.CalcBtnTapCmdProperty);
        }

        public static readonly BindableProperty DecimalPointTapCmdProperty =
            BindableProperty.Create(nameof(DecimalPointTapCmd), typeof(ICommand), typeof(DigitsBlock));

        public ICommand DecimalPointTapCmd
        {
            set
            {
                if (Equals(this.DecimalPointTapCmd, value))
                    return;

                this.SetValue(DigitsBlock.DecimalPointTapCmdProperty, value);
                this.OnPropertyChanged(nameof(this.DecimalPointTapCmd));
            }
            get => (ICommand)this.GetValue(DigitsBlock.DecimalPointTapCmdProperty);
        }

        public static readonly BindableProperty DeleteCmdProperty =
            BindableProperty.Create(nameof(DeleteCmd), typeof(ICommand), typeof(DigitsBlock));

        public ICommand DeleteCmd
        {
            set
            {
                if (Equals(this.DeleteCmd, value))
                    return;

                this.SetValue(DigitsBlock.DeleteCmdProperty, value);
                this.OnPropertyChanged(nameof(this.DeleteCmd));
            }
            get => (ICommand)this.GetValue(DigitsBlock.DeleteCmdProperty);
        }

        /// <summary>
        /// With the default of null, no layout is built until true or false is assigned.
        /// </summary>
        public static readonly BindableProperty IsStandardDigitsBlockProperty = BindableProperty.Create(nameof(IsStandardDigitsBlock), typeof(bool?), typeof(DigitsBlock), null, propertyChanged: OnIsStandardDigitsBlockPropertyChanged);

        public bool? IsStandardDigitsBlock
        {
            get { return (bool?)GetValue(IsStandardDigitsBlockProperty); }
            set
            {
                // Nullable values compare by value here, so assigning true over true does nothing.
                if (bool.Equals(IsStandardDigitsBlock, value))
                    return;

                this.SetValue(DigitsBlock.IsStandardDigitsBlockProperty, value);
                this.OnPropertyChanged(nameof(this.IsStandardDigitsBlock));
            }
        }

        private static void OnIsStandardDigitsBlockPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The callback is static, so the grid instance comes from the bindable argument.
            DigitsBlock grid = bindable as DigitsBlock;
            if (grid == null)
                return;

            // The pad is rebuilt from scratch, so the buttons of an earlier layout are removed.
            grid.Children.Clear();
            // Both layouts use four equal rows, one for each digit row.
            grid.RowDefinitions = Rows.Define(
                        Star,
                        Star,
                        Star,
                        Star
                    );

            // True selects four columns and puts AC and delete in column 3.
            if ((bool)newValue)       //is standard
            {
                grid.ColumnDefinitions = Columns.Define(
                        Star,
                        Star,
                        Star,
                        Star
                    );

                // AC starts at row 0 and spans two rows, so it covers rows 0–1.
                grid.Children.Add(
                    new BaseCalculatorButton() { CalculatorButtonType = Enums.CalculatorButtonType.Special1, Text = "AC" }
                        .BindCommand(nameof(AllClearCmd), source: grid)
                        .Column(3)
                        .RowSpan(2)
                        .FillVertical()
                );

                // Delete covers rows 2–3. Its text is a glyph drawn with the BaseFonts.FaProSolid
                // family at size 30.
                grid.Children.Add(
                        new BaseCalculatorButton() { CalculatorButtonType = Enums.CalculatorButtonType.Special2, Text = "\uF55A" }
                            .BindCommand(nameof(DeleteCmd), source: grid)
                            .Column(3)
                            .Row(2)
                            .RowSpan(2)
                            .FillVertical()
                            .Font(family: BaseFonts.FaProSolid, 30)
                    );
            }
            else
            {
                // The non-standard layout has three columns and no AC or delete buttons.
                grid.ColumnDefinitions = Columns.Define(
                        Star,
                        Star,
                        Star
                    );
            }

            // Each call returns its buttons in the order of the texts, from left to right.
            var row789 = grid.GenerateCalculatorButtons("7", "8", "9");
            var row456 = grid.GenerateCalculatorButtons("4", "5", "6");
            var row123 = grid.GenerateCalculatorButtons("1", "2", "3");
            var row0 = grid.GenerateCalculatorButtons("0", "00", ".");

            // The index i is the column. The 7 8 9 row needs no Row call because a child's row
            // defaults to 0.
            for (int i = 0; i < 3; i++)
            {
                grid.Children.Add(row789[i].Column(i));
                grid.Children.Add(row456[i].Column(i).Row(1));
                grid.Children.Add(row123[i].Column(i).Row(2));
                grid.Children.Add(row0[i].Column(i).Row(3));
            }
        }

        /// <summary>
        /// Creates one button per text and uses the text as both label and CommandParameter, so the
        /// command receives strings such as "00". A button at index 3 or above would be Special2,
        /// but each call here passes three texts, so all are Normal. The "." button binds to
        /// DecimalPointTapCmd and every other button binds to CalcBtnTapCmd. Because the binding
        /// source is this grid, later command changes still reach the buttons.
        /// </summary>
        private List<BaseCalculatorButton> GenerateCalculatorButtons(params string[] calcBtnTexts)
        {
            // The capacity of 3 is only an initial size, and the list grows if more texts are
            // passed.
            List<BaseCalculatorButton> calculatorButtons = new List<BaseCalculatorButton>(3);

            for (var i = 0; i < calcBtnTexts.Length; i++)
            {
                var button = new BaseCalculatorButton()
                {
                    CalculatorButtonType = i >= 3 ? Enums.CalculatorButtonType.Special2 : Enums.CalculatorButtonType.Normal,
                    CommandParameter = calcBtnTexts[i],
                    Text = calcBtnTexts[i]
                }
                .Bind(Button.CommandProperty, calcBtnTexts[i] == "." ? nameof(DecimalPointTapCmd) : nameof(CalcBtnTapCmd), source: this);

                calculatorButtons.Add(button);
            }

            return calculatorButtons;
        }
    }
}
