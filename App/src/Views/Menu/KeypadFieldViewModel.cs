/*
 * Holds the keypad editing rules for pages that type into a number field. The three commands built
 * in the constructor run the private edit methods. Each edit reads SelectedValue and writes the
 * whole new text back through its setter, so a derived class decides where the text lives and what
 * a change sets off.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using Cyvirex.ViewModels.Base;
using Xamarin.Forms;

namespace Views.Menu
{
    /// <summary>
    /// A page whose keypad types into the selected number field; setting SelectedValue recalculates.
    /// </summary>
    public abstract class KeypadFieldViewModel : BaseViewModel
    {
        protected abstract string SelectedValue { get; set; }

        protected static double Parse(string value) => double.Parse(value, CultureInfo.InvariantCulture);

        protected static string Format(double value) => Math.Round(value, 2).ToString("0.##", CultureInfo.InvariantCulture);

        /// <summary>
        /// A lone "0" is replaced, not extended: "0" then "7" gives "7", "0" then "00" stays "0",
        /// and "12" then "00" gives "1200".
        /// </summary>
        private void DigitTapped(string digit) =>
            SelectedValue = SelectedValue == "0" ? (digit == "00" ? "0" : digit) : SelectedValue + digit;

        private void AppendDecimalPoint()
        {
            // This key never adds a second point; a tap on text that already has one does nothing.
            if (!SelectedValue.Contains("."))
                SelectedValue += ".";
        }

        /// <summary>
        /// Drops the last character but never leaves the text empty: "1.5" gives "1.", and "7"
        /// gives "0".
        /// </summary>
        private void Delete() =>
            SelectedValue = SelectedValue.Length > 1 ? SelectedValue.Substring(0, SelectedValue.Length - 1) : "0";

        public ICommand AppendDecimalPointCmd { get; }

        public ICommand DeleteCmd { get; }

        public ICommand DigitTappedCmd { get; }

        protected KeypadFieldViewModel()
        {
            AppendDecimalPointCmd = new Command(AppendDecimalPoint);
            DeleteCmd = new Command(Delete);
            DigitTappedCmd = new Command<string>(DigitTapped);
        }
    }
}
