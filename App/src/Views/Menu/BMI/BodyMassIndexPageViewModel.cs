/*
 * Works out a body mass index while the user types. Each of the four text inputs goes through
 * SetValue, which stores the text, notifies and calls Calculate. Calculate parses the inputs,
 * converts them for the current unit type, rounds the index to one decimal and sets the value, its
 * class and the class colour together. Changing the unit cycles Metric, ImperialPound and
 * ImperialStone, notifies the labels that depend on the unit and clears all inputs. The favourite
 * colour is read once at construction and updated again through AppConfigService whenever it is
 * toggled.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using Constants;
using Cyvirex.DependencyInjection;
using Cyvirex.ViewModels.Base;
using Enums;
using Extensions;
using Services.AppConfigServices;
using Xamarin.Forms;
using MenuItem = Enums.MenuItem;

namespace ViewModels.Menu.BMI
{
    /// <summary>
    /// BMI from height and weight in metric (kg / m²) or imperial (703 · lb / in²) units. An empty
    /// or zero height or weight shows no result.
    /// </summary>
    public class BodyMassIndexPageViewModel : BaseViewModel
    {
        private readonly AppConfigService _appConfigService;

        /// <summary>
        /// Starts in Metric; ChangeUnitType is the only shown code that changes it.
        /// </summary>
        private BMIUnitType _bmiUnitType = BMIUnitType.Metric;
        private string _bodyMassIndex;
        private string _bodyMassIndexClass;
        private Color _bodyMassIndexClassColor;
        private Color _favoriteBtnTextColor;
        private string _firstHeight;
        private string _firstWeight;
        private string _secondHeight;
        private string _secondWeight;

        #region private methods

        /// <summary>
        /// Invariant culture means "1.75" parses, but "1,75", text that will not parse, an empty
        /// string and null all give 0, which leads to the empty result.
        /// </summary>
        private static double Parse(string value) =>
            double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : 0;

        private void Calculate()
        {
            double bmi;
            if (BMIUnitType == BMIUnitType.Metric)
            {
                // Metric height is typed in centimetres: 175 becomes 1.75 m, and 70 kg / 3.0625
                // gives about 22.857, shown as 22.9.
                var meters = Parse(FirstHeight) / 100;
                bmi = Parse(FirstWeight) / (meters * meters);
            }
            else
            {
                // Imperial height is feet plus inches: 5 ft and 10 in give 70 in.
                var inches = Parse(FirstHeight) * 12 + Parse(SecondHeight);
                // In stone mode the weight is stones plus pounds, so 11 st and 0 lb give 154 lb
                // and 703 · 154 / 4900 is about 22.1; in pound mode SecondWeight is ignored.
                var pounds = BMIUnitType == BMIUnitType.ImperialStone
                    ? Parse(FirstWeight) * 14 + Parse(SecondWeight)
                    : Parse(FirstWeight);
                bmi = 703 * pounds / (inches * inches);
            }

            // No weight gives 0, no height gives NaN or infinity: neither is a result.
            if (bmi > 0 && !double.IsInfinity(bmi))
            {
                // Math.Round without a mode rounds midpoints to even, and GetBMIClass sees the
                // rounded value, so the class always matches the displayed number.
                bmi = Math.Round(bmi, 1);
                BodyMassIndex = bmi.ToString("0.0", CultureInfo.InvariantCulture);
                BodyMassIndexClass = bmi.GetBMIClass();
            }
            else
            {
                BodyMassIndex = string.Empty;
                BodyMassIndexClass = string.Empty;
            }
            // The colour is derived from the class text, so an empty class also gets its colour
            // from GetBMIClassColor.
            BodyMassIndexClassColor = BodyMassIndexClass.GetBMIClassColor();
        }

        private void ChangeUnitType()
        {
            // Cycles Metric to ImperialPound to ImperialStone and back to Metric; any other value
            // also goes back to Metric.
            BMIUnitType = BMIUnitType switch
            {
                BMIUnitType.Metric => BMIUnitType.ImperialPound,
                BMIUnitType.ImperialPound => BMIUnitType.ImperialStone,
                _ => BMIUnitType.Metric
            };

            // These read-only properties depend on BMIUnitType, whose setter raises only its own
            // name, so each one is raised here by name. The inputs are then cleared through their
            // setters, each of which runs Calculate, leaving an empty result.
            foreach (var name in new[]
                     {
                         nameof(UnitType), nameof(FirstHeightStatement), nameof(FirstHeightCharLimit),
                         nameof(SecondHeightStatement), nameof(IsSecondHeightFieldVisible),
                         nameof(FirstWeightStatement), nameof(SecondWeightStatement), nameof(IsSecondWeightFieldVisible)
                     })
                OnPropertyChanged(name);

            // Values typed in the other units mean nothing in the new ones.
            FirstHeight = SecondHeight = FirstWeight = SecondWeight = string.Empty;
        }

        /// <summary>
        /// Unlike the constructor's call, this one passes no checkIfFavorite; the returned value is
        /// turned into the button colour.
        /// </summary>
        private void ManipulateFavorite() =>
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.BMI).ToFavoriteColor();

        /// <summary>
        /// Sets a typed value and recomputes the result.
        /// </summary>
        private void SetValue(ref string field, string value, string propertyName)
        {
            // An unchanged text returns early, so neither a notification nor a recalculation
            // happens.
            if (string.Equals(field, value, StringComparison.Ordinal))
                return;
            field = value;
            OnPropertyChanged(propertyName);
            // Runs after the notification, so the result follows every change to any of the four
            // inputs.
            Calculate();
        }

        #endregion private methods

        #region commands

        public ICommand ChangeUnitTypeCmd { get; }

        public ICommand ManipulateFavoriteCmd { get; }

        #endregion commands

        #region props

        public BMIUnitType BMIUnitType
        {
            get => _bmiUnitType;
            set
            {
                if (_bmiUnitType == value)
                    return;
                _bmiUnitType = value;
                OnPropertyChanged();
            }
        }

        public string UnitType => BMIUnitType.ToFriendlyString();

        public string BodyMassIndex
        {
            get => _bodyMassIndex;
            set
            {
                if (string.Equals(_bodyMassIndex, value, StringComparison.Ordinal))
                    return;
                _bodyMassIndex = value;
                OnPropertyChanged();
            }
        }

        public string BodyMassIndexClass
        {
            get => _bodyMassIndexClass;
            set
            {
                if (string.Equals(_bodyMassIndexClass, value, StringComparison.Ordinal))
                    return;
                _bodyMassIndexClass = value;
                OnPropertyChanged();
            }
        }

        public Color BodyMassIndexClassColor
        {
            get => _bodyMassIndexClassColor;
            set
            {
                if (_bodyMassIndexClassColor == value)
                    return;
                _bodyMassIndexClassColor = value;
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

        public string FirstHeight
        {
            get => _firstHeight;
            set => SetValue(ref _firstHeight, value, nameof(FirstHeight));
        }

        public string FirstHeightStatement => BMIUnitType.GetFirstHeightUnit();

        /// <summary>
        /// Metric height allows five characters, such as "175.5"; imperial feet allow a single
        /// digit.
        /// </summary>
        public int FirstHeightCharLimit => BMIUnitType == BMIUnitType.Metric ? 5 : 1;

        public string SecondHeight
        {
            get => _secondHeight;
            set => SetValue(ref _secondHeight, value, nameof(SecondHeight));
        }

        public string SecondHeightStatement => BMIUnitType.GetSecondHeightUnit();

        public int SecondHeightCharLimit => 4;

        public bool IsSecondHeightFieldVisible => BMIUnitType.IsSecondHeightFieldVisible();

        public string FirstWeight
        {
            get => _firstWeight;
            set => SetValue(ref _firstWeight, value, nameof(FirstWeight));
        }

        public string FirstWeightStatement => BMIUnitType.GetFirstWeightUnit();

        public int FirstWeightCharLimit => 5;

        public string SecondWeight
        {
            get => _secondWeight;
            set => SetValue(ref _secondWeight, value, nameof(SecondWeight));
        }

        public string SecondWeightStatement => BMIUnitType.GetSecondWeightUnit();

        public int SecondWeightCharLimit => 4;

        public bool IsSecondWeightFieldVisible => BMIUnitType.IsSecondWeightFieldVisible();

        #endregion props

        #region constructor

        public BodyMassIndexPageViewModel()
        {
            // The service is resolved first because the favourite colour at the end of the
            // constructor needs it.
            _appConfigService = Startup.GetService<AppConfigService>();

            ChangeUnitTypeCmd = new Command(ChangeUnitType);
            ManipulateFavoriteCmd = new Command(ManipulateFavorite);

            // Called with checkIfFavorite: true, so the button starts in the stored favourite
            // state.
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.BMI, checkIfFavorite: true).ToFavoriteColor();
        }

        #endregion constructor
    }
}
