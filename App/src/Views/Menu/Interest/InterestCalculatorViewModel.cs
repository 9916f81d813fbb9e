/*
 * Runs a simple or compound interest calculator on the shared keypad base class. The keypad edits
 * SelectedValue, which this class routes to principal, rate, time period or compounding frequency,
 * and it recalculates after every write. IsCompoundFrequencyVisible decides which formula
 * Calculate uses and whether the frequency field can be selected. ChangeInterestType flips the
 * type and the flag together, moves the selection off the frequency field when that field is
 * hidden, and recalculates. The type starts as Simple with the frequency field hidden.
 */
using System;
using System.Windows.Input;
using Constants;
using Cyvirex.DependencyInjection;
using Enums;
using Extensions;
using Services.AppConfigServices;
using Xamarin.Forms;
using MenuItem = Enums.MenuItem;

namespace Views.Menu.Interest
{
    /// <summary>
    /// Simple or compound interest; the keypad types into the selected field and the results follow
    /// every key. The compounding frequency counts only for compound interest.
    /// </summary>
    public class InterestCalculatorViewModel : KeypadFieldViewModel
    {
        /// <summary>
        /// These strings are both the displayed type and the toggle state that ChangeInterestType
        /// compares against.
        /// </summary>
        private const string Simple = "Simple", Compound = "Compound";

        private readonly AppConfigService _appConfigService;
        private InterestEntity _selectedField;

        private string _compoundFrequency = "0";
        private Color _compoundFrequencyColor;
        private Color _favoriteBtnTextColor;
        private string _finalValue = "0";
        private string _interestRate = "0";
        private Color _interestRateColor;
        private string _interestType = Simple;
        /// <summary>
        /// Starts false, matching Simple. This flag, not InterestType, chooses the formula in
        /// Calculate.
        /// </summary>
        private bool _isCompoundFrequencyVisible;
        private string _principalValue = "0";
        private Color _principalValueColor;
        private string _timePeriod = "0";
        private Color _timePeriodColor;
        private string _totalInterest = "0";

        #region private methods

        private static Color ResourceColor(string key) => (Color)Application.Current.Resources[key];

        protected override string SelectedValue
        {
            // Any field other than principal, rate or time period reads CompoundFrequency.
            get => _selectedField switch
            {
                InterestEntity.PrincipalValue => PrincipalValue,
                InterestEntity.InterestRate => InterestRate,
                InterestEntity.TimePeriod => TimePeriod,
                _ => CompoundFrequency
            };
            set
            {
                switch (_selectedField)
                {
                    case InterestEntity.PrincipalValue: PrincipalValue = value; break;
                    case InterestEntity.InterestRate: InterestRate = value; break;
                    case InterestEntity.TimePeriod: TimePeriod = value; break;
                    default: CompoundFrequency = value; break;
                }
                // Recalculates after every keypad write, so both results follow each key.
                Calculate();
            }
        }

        private void Calculate()
        {
            var principal = Parse(PrincipalValue);
            var rate = Parse(InterestRate);
            var years = Parse(TimePeriod);

            double interest;
            // Simple interest is principal · rate / 100 · years: 1000 at 5 for 2 gives 100.
            if (IsCompoundFrequencyVisible)
            {
                var n = Parse(CompoundFrequency);
                // Compound example: 1000 at 5 with frequency 12 over 2 gives 1000 · (1 + 0.05 /
                // 12)^24 − 1000 ≈ 104.94. A positive rate with frequency 0 makes the base
                // infinite, but the exponent 0 makes Math.Pow return 1, so the interest is 0.
                interest = principal * Math.Pow(1 + rate / (100 * n), n * years) - principal;
            }
            else
                interest = principal * rate / 100 * years;

            // Both results are formatted from the same interest value, so the final value always
            // equals principal plus interest.
            TotalInterest = Format(interest);
            FinalValue = Format(principal + interest);
        }

        private void ChangeInterestType(string interestType)
        {
            // The argument decides the new type: passing "Simple" gives Compound, and anything
            // else gives Simple, so the caller must pass the current type.
            InterestType = interestType == Simple ? Compound : Simple;
            IsCompoundFrequencyVisible = InterestType == Compound;

            // Moves the keypad off the frequency field once it is hidden. The stored frequency
            // keeps its text but is not used while the type is Simple.
            if (!IsCompoundFrequencyVisible && _selectedField == InterestEntity.CompoundFrequency)
                SelectField(InterestEntity.PrincipalValue);

            Calculate();
        }

        private void SelectField(InterestEntity interestEntity)
        {
            // The dimmed frequency field cannot be typed into.
            if (interestEntity == InterestEntity.CompoundFrequency && !IsCompoundFrequencyVisible)
                return;

            _selectedField = interestEntity;

            var selected = ResourceColor(AppColorResources.AdaptiveOrange);
            var other = ResourceColor(AppColorResources.AdaptiveLabelColor);
            PrincipalValueColor = interestEntity == InterestEntity.PrincipalValue ? selected : other;
            InterestRateColor = interestEntity == InterestEntity.InterestRate ? selected : other;
            TimePeriodColor = interestEntity == InterestEntity.TimePeriod ? selected : other;
            // Exactly one field is orange, because each colour comes from the same comparison.
            CompoundFrequencyColor = interestEntity == InterestEntity.CompoundFrequency ? selected : other;
        }

        private void AllClear()
        {
            // Clearing leaves the interest type and the selected field unchanged.
            PrincipalValue = InterestRate = TimePeriod = CompoundFrequency = "0";
            Calculate();
        }

        /// <summary>
        /// The returned value of the toggle is turned into the favourite button's colour.
        /// </summary>
        private void ManipulateFavorite() =>
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.Interest).ToFavoriteColor();

        #endregion private methods

        #region commands

        public ICommand AllClearCmd { get; }

        public ICommand ChangeInterestTypeCmd { get; }

        public ICommand ManipulateFavoriteCmd { get; }

        public ICommand SelectFieldCmd { get; }

        #endregion commands

        #region props

        public string CompoundFrequency
        {
            get => _compoundFrequency;
            set
            {
                if (string.Equals(_compoundFrequency, value, StringComparison.Ordinal))
                    return;
                _compoundFrequency = value;
                OnPropertyChanged();
            }
        }

        public Color CompoundFrequencyColor
        {
            get => _compoundFrequencyColor;
            set
            {
                if (_compoundFrequencyColor == value)
                    return;
                _compoundFrequencyColor = value;
                OnPropertyChanged();
            }
        }

        public Color FavoriteBtnTextColor
        {
            get => _favoriteBtnTextColor;
            set
            {
                if (_favoriteBtnTextColor == value)
                    return;
                _favoriteBtnTextColor = value;
                OnPropertyChanged();
            }
        }

        public string FinalValue
        {
            get => _finalValue;
            set
            {
                if (string.Equals(_finalValue, value, StringComparison.Ordinal))
                    return;
                _finalValue = value;
                OnPropertyChanged();
            }
        }

        public string InterestRate
        {
            get => _interestRate;
            set
            {
                if (string.Equals(_interestRate, value, StringComparison.Ordinal))
                    return;
                _interestRate = value;
                OnPropertyChanged();
            }
        }

        public Color InterestRateColor
        {
            get => _interestRateColor;
            set
            {
                if (_interestRateColor == value)
                    return;
                _interestRateColor = value;
                OnPropertyChanged();
            }
        }

        public string InterestType
        {
            get => _interestType;
            set
            {
                if (string.Equals(_interestType, value, StringComparison.Ordinal))
                    return;
                _interestType = value;
                OnPropertyChanged();
            }
        }

        public bool IsCompoundFrequencyVisible
        {
            get => _isCompoundFrequencyVisible;
            set
            {
                if (_isCompoundFrequencyVisible == value)
                    return;
                _isCompoundFrequencyVisible = value;
                OnPropertyChanged();
            }
        }

        public string PrincipalValue
        {
            get => _principalValue;
            set
            {
                if (string.Equals(_principalValue, value, StringComparison.Ordinal))
                    return;
                _principalValue = value;
                OnPropertyChanged();
            }
        }

        public Color PrincipalValueColor
        {
            get => _principalValueColor;
            set
            {
                if (_principalValueColor == value)
                    return;
                _principalValueColor = value;
                OnPropertyChanged();
            }
        }

        public string TimePeriod
        {
            get => _timePeriod;
            set
            {
                if (string.Equals(_timePeriod, value, StringComparison.Ordinal))
                    return;
                _timePeriod = value;
                OnPropertyChanged();
            }
        }

        public Color TimePeriodColor
        {
            get => _timePeriodColor;
            set
            {
                if (_timePeriodColor == value)
                    return;
                _timePeriodColor = value;
                OnPropertyChanged();
            }
        }

        public string TotalInterest
        {
            get => _totalInterest;
            set
            {
                if (string.Equals(_totalInterest, value, StringComparison.Ordinal))
                    return;
                _totalInterest = value;
                OnPropertyChanged();
            }
        }

        #endregion props

        #region constructor

        public InterestCalculatorViewModel()
        {
            _appConfigService = Startup.GetService<AppConfigService>();

            AllClearCmd = new Command(AllClear);
            // The command parameter is the type shown when tapped, which ChangeInterestType flips.
            ChangeInterestTypeCmd = new Command<string>(ChangeInterestType);
            ManipulateFavoriteCmd = new Command(ManipulateFavorite);
            SelectFieldCmd = new Command<InterestEntity>(SelectField);

            // Selecting a field here also sets all four field colours.
            SelectField(InterestEntity.PrincipalValue);
            // Called with checkIfFavorite: true, so the button starts in the stored favourite
            // state.
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.Interest, checkIfFavorite: true).ToFavoriteColor();
        }

        #endregion constructor
    }
}
