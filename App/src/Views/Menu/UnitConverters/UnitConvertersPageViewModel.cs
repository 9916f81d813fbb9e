/*
 * Runs a two-line converter for one unit type, which must be set in PassedUnit before Init. The
 * keypad edits whichever line is the input. Every write to Input starts an asynchronous conversion
 * through UnitConverterService into the other line. Choosing a line or a unit redoes the unit
 * labels and the enabled keys. Unit choices come back from UnitsPopup through a MessagingCenter
 * subscription that is made just before the popup opens and dropped on the first answer. The
 * service's fetching event and messages feed a busy flag and a notice line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Constants;
using Cyvirex.Helpers.Command;
using Cyvirex.ViewModels.Base;
using Enums;
using Extensions;
using Services.AppConfigServices;
using Services.UnitConverterServices;
using UnitsNet.Units;
using Views.Menu.UnitsPopups;
using Xamarin.Forms;
using MenuItem = Enums.MenuItem;

namespace Views.Menu.UnitConverters
{
    /// <summary>
    /// Two value lines, each with its unit. The keypad types into the input line and the other line
    /// shows the value converted into its unit.
    /// </summary>
    public class UnitConvertersPageViewModel : KeypadFieldViewModel
    {
        /// <summary>
        /// The converters the Menu lists, by unit type; Favorites maps them back the same way.
        /// </summary>
        private static readonly Dictionary<Type, MenuItem> ConverterMenuItems = new Dictionary<Type, MenuItem>
        {
            [typeof(MassUnit)] = MenuItem.Mass,
            [typeof(SpeedUnit)] = MenuItem.Speed,
            [typeof(TemperatureUnit)] = MenuItem.Temperature,
            [typeof(DurationUnit)] = MenuItem.Time,
            [typeof(CurrencyConverterUnit)] = MenuItem.CurrencyConverter,
            [typeof(AreaUnit)] = MenuItem.Area,
            [typeof(DensityUnit)] = MenuItem.Density,
            [typeof(LengthUnit)] = MenuItem.Length,
            [typeof(VolumeUnit)] = MenuItem.Volume,
            [typeof(AccelerationUnit)] = MenuItem.Acceleration,
            [typeof(BitRateUnit)] = MenuItem.Bitrate,
            [typeof(CapacitanceUnit)] = MenuItem.Capacitance,
            [typeof(InformationUnit)] = MenuItem.Data,
            [typeof(ElectricCurrentUnit)] = MenuItem.ElectricCurrent,
            [typeof(EnergyUnit)] = MenuItem.Energy,
            [typeof(EntropyUnit)] = MenuItem.Entropy,
            [typeof(ForceUnit)] = MenuItem.Force,
            [typeof(NumberSystemUnit)] = MenuItem.NumberSystem,
            [typeof(PowerUnit)] = MenuItem.Power,
            [typeof(PressureUnit)] = MenuItem.Pressure,
            [typeof(TorqueUnit)] = MenuItem.Torque,
        };

        /// <summary>
        /// Builds the 18 names Number2Interactivity to Number9Interactivity and
        /// LetterAInteractivity to LetterJInteractivity, spelled like the properties below, so
        /// SetUnits can raise a change notice for each key.
        /// </summary>
        private static readonly string[] KeyInteractivityNames =
            "23456789".Select(e => $"Number{e}Interactivity").Concat("ABCDEFGHIJ".Select(e => $"Letter{e}Interactivity")).ToArray();

        private readonly AppConfigService _appConfigService;
        private readonly UnitConverterService _unitConverterService;

        private string _currencyConversionMessage;
        private Color _favoriteBtnTextColor;
        /// <summary>
        /// Both lines start as "0", so the keypad's leading-zero rule applies from the first tap.
        /// </summary>
        private string _firstEquation = "0";
        private string _firstEquationSIUnit;
        private Color _firstEquationTxtColor;
        private int _firstUnitId;
        private EquationArea _inputArea;
        /// <summary>
        /// int.MaxValue means no base limit, so every digit and letter key is enabled.
        /// </summary>
        private int _inputRadix = int.MaxValue;
        private bool _isCurrencyConversionMessageVisible;
        private bool _isFetchingCurrencyConversionData;
        private string _secondEquation = "0";
        private string _secondEquationSIUnit;
        private Color _secondEquationTxtColor;
        private int _secondUnitId;

        #region private methods

        private static Color ResourceColor(string key) => (Color)Application.Current.Resources[key];

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException when PassedUnit is not one of the
        /// listed types. ConverterName, Init and the favorite button therefore need a listed type.
        /// </summary>
        private MenuItem MenuItem => ConverterMenuItems[PassedUnit];

        /// <summary>
        /// Units are looked up from their ids on every read, so changing an id changes the unit at
        /// once.
        /// </summary>
        private Enum FirstUnit => _unitConverterService.GetUnitById(PassedUnit, _firstUnitId);

        private Enum SecondUnit => _unitConverterService.GetUnitById(PassedUnit, _secondUnitId);

        /// <summary>
        /// Input and output swap with the selected line: with Bottom selected, the second unit is
        /// converted into the first.
        /// </summary>
        private Enum InputUnit => _inputArea == EquationArea.Top ? FirstUnit : SecondUnit;

        private Enum OutputUnit => _inputArea == EquationArea.Top ? SecondUnit : FirstUnit;

        /// <summary>
        /// The input line's text; setting it converts it into the other line.
        /// </summary>
        private string Input
        {
            get => _inputArea == EquationArea.Top ? FirstEquation : SecondEquation;
            set
            {
                if (_inputArea == EquationArea.Top)
                    FirstEquation = value;
                else
                    SecondEquation = value;

                // The conversion is started but not awaited, so the setter returns before the
                // other line updates.
                _ = Convert();
            }
        }

        /// <summary>
        /// The keypad types into the input line.
        /// </summary>
        protected override string SelectedValue { get => Input; set => Input = value; }

        private async Task Convert()
        {
            // The returned text replaces the output line as it is. A null message leaves the
            // previous notice showing.
            var (value, message) = await _unitConverterService.ConvertAsync(Input, InputUnit, OutputUnit);

            if (_inputArea == EquationArea.Top)
                SecondEquation = value;
            else
                FirstEquation = value;

            if (message != null)
                CurrencyConversionMessage = message;
        }

        /// <summary>
        /// Shows the units and enables only the keys that are digits of the input unit's base.
        /// </summary>
        private void SetUnits()
        {
            FirstEquationSIUnit = _unitConverterService.GetSIUnit(FirstUnit);
            SecondEquationSIUnit = _unitConverterService.GetSIUnit(SecondUnit);

            // A number-system input uses its radix, and anything else gets no limit. An input in
            // base 8 disables 8, 9 and all the letters, since 8 < 8 is false.
            _inputRadix = InputUnit is NumberSystemUnit numberSystemUnit ? numberSystemUnit.GetRadix() : int.MaxValue;
            // The Interactivity properties are computed, so each one needs its own change notice
            // before the keys refresh.
            foreach (var name in KeyInteractivityNames)
                OnPropertyChanged(name);
        }

        private void SelectEquation(EquationArea equationArea)
        {
            _inputArea = equationArea;

            var selected = ResourceColor(AppColorResources.AdaptiveOrange);
            var other = ResourceColor(AppColorResources.AdaptiveLabelColor);
            // Only the selected line gets the orange color; the other line takes the label color.
            FirstEquationTxtColor = equationArea == EquationArea.Top ? selected : other;
            SecondEquationTxtColor = equationArea == EquationArea.Bottom ? selected : other;

            // Labels and key limits are redone because the input unit moves with the selected
            // line. Assigning Input below runs a conversion even when the text stays the same, so
            // the other line is recomputed from the newly selected one.
            SetUnits();

            // A line left empty by a failed currency conversion starts again from 0.
            Input = string.IsNullOrEmpty(Input) ? "0" : Input;
        }

        private Task ChangeUnit(EquationArea equationArea)
        {
            // Only one UnitChanged handler exists at a time; opening the popup again replaces a
            // subscription left by a cancelled popup.
            MessagingCenter.Unsubscribe<object, Tuple<EquationArea, int>>(this, AppMessages.UnitChanged);
            MessagingCenter.Subscribe<object, Tuple<EquationArea, int>>(this, AppMessages.UnitChanged, (_, unit) => UnitChanged(unit.Item1, unit.Item2));

            // The popup gets the unit type, the line being changed and that line's current unit
            // id.
            return NavigationService.OpenPopupAsync<UnitsPopup>(PassedUnit, equationArea, equationArea == EquationArea.Top ? _firstUnitId : _secondUnitId);
        }

        private async void UnitChanged(EquationArea equationArea, int unitId)
        {
            // The subscription ends with the first answer.
            MessagingCenter.Unsubscribe<object, Tuple<EquationArea, int>>(this, AppMessages.UnitChanged);

            // The input unit is read before the id changes, so the old base is still known below.
            // Changing the output line's unit, or any unit outside number systems, keeps the input
            // text as typed and only redoes the output.
            var previousInputUnit = InputUnit;

            if (equationArea == EquationArea.Top)
                _firstUnitId = unitId;
            else
                _secondUnitId = unitId;

            // Labels and key limits follow the new id before anything is converted.
            SetUnits();

            // A number keeps its value when its input base changes; it is written in the new base.
            if (previousInputUnit is NumberSystemUnit && !Equals(previousInputUnit, InputUnit))
                Input = (await _unitConverterService.ConvertAsync(Input, previousInputUnit, InputUnit)).Value;
            else
                await Convert();
        }

        /// <summary>
        /// Device.BeginInvokeOnMainThread queues the flag change onto the UI thread, whichever
        /// thread raises the event.
        /// </summary>
        private void FetchingCurrencyData(object sender, bool isFetching) =>
            Device.BeginInvokeOnMainThread(() => IsFetchingCurrencyConversionData = isFetching);

        /// <summary>
        /// The service result becomes the button text color. Init makes the same call with
        /// checkIfFavorite: true to set the first color.
        /// </summary>
        private void ManipulateFavorite() =>
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem).ToFavoriteColor();

        /// <summary>
        /// PassedUnit is set before this runs. The top line starts in the quantity's base unit and
        /// is the input.
        /// </summary>
        public override void Init()
        {
            // The top line starts in the base unit of PassedUnit. The bottom line starts in id 0,
            // or in id 1 when the base unit itself has id 0, so the two lines never start in the
            // same unit.
            _firstUnitId = _unitConverterService.GetIdByUnit(_unitConverterService.GetBaseUnit(PassedUnit));
            _secondUnitId = _firstUnitId == 0 ? 1 : 0;

            // Every Init sets both lines back to "0" and clears the notice.
            FirstEquation = SecondEquation = "0";
            CurrencyConversionMessage = string.Empty;
            // The notice line shows only in the currency converter.
            IsCurrencyConversionMessageVisible = PassedUnit == typeof(CurrencyConverterUnit);

            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem, checkIfFavorite: true).ToFavoriteColor();
            // This runs last, after both unit ids are set. It colors the lines, sets the labels
            // and key limits, and converts the top "0" into the bottom line.
            SelectEquation(EquationArea.Top);
        }

        #endregion private methods

        #region commands

        public ICommand AllClearCmd { get; }

        public ICommand ChangeSelectedEquationCmd { get; }

        public ICommand ChangeUnitCmd { get; }

        public ICommand ManipulateFavoriteCmd { get; }

        #endregion commands

        #region props

        /// <summary>
        /// The converter's name as the Menu shows it.
        /// </summary>
        public string ConverterName => MenuItem switch
        {
            MenuItem.CurrencyConverter => "Currency Converter",
            MenuItem.ElectricCurrent => "Electric Current",
            MenuItem.NumberSystem => "Number System",
            _ => MenuItem.ToString()
        };

        public string CurrencyConversionMessage
        {
            get => _currencyConversionMessage;
            set
            {
                if (string.Equals(_currencyConversionMessage, value, StringComparison.Ordinal))
                    return;
                _currencyConversionMessage = value;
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

        public string FirstEquation
        {
            get => _firstEquation;
            set
            {
                if (string.Equals(_firstEquation, value, StringComparison.Ordinal))
                    return;
                _firstEquation = value;
                OnPropertyChanged();
            }
        }

        public string FirstEquationSIUnit
        {
            get => _firstEquationSIUnit;
            set
            {
                if (string.Equals(_firstEquationSIUnit, value, StringComparison.Ordinal))
                    return;
                _firstEquationSIUnit = value;
                OnPropertyChanged();
            }
        }

        public Color FirstEquationTxtColor
        {
            get => _firstEquationTxtColor;
            set
            {
                if (_firstEquationTxtColor == value)
                    return;
                _firstEquationTxtColor = value;
                OnPropertyChanged();
            }
        }

        public bool IsCurrencyConversionMessageVisible
        {
            get => _isCurrencyConversionMessageVisible;
            set
            {
                if (_isCurrencyConversionMessageVisible == value)
                    return;
                _isCurrencyConversionMessageVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsFetchingCurrencyConversionData
        {
            get => _isFetchingCurrencyConversionData;
            set
            {
                if (_isFetchingCurrencyConversionData == value)
                    return;
                _isFetchingCurrencyConversionData = value;
                OnPropertyChanged();
            }
        }

        // A key is tappable when its digit is below the input unit's base (always, outside number
        // systems).
        public bool Number2Interactivity => 2 < _inputRadix;
        public bool Number3Interactivity => 3 < _inputRadix;
        public bool Number4Interactivity => 4 < _inputRadix;
        public bool Number5Interactivity => 5 < _inputRadix;
        public bool Number6Interactivity => 6 < _inputRadix;
        public bool Number7Interactivity => 7 < _inputRadix;
        public bool Number8Interactivity => 8 < _inputRadix;
        public bool Number9Interactivity => 9 < _inputRadix;
        public bool LetterAInteractivity => 10 < _inputRadix;
        public bool LetterBInteractivity => 11 < _inputRadix;
        public bool LetterCInteractivity => 12 < _inputRadix;
        public bool LetterDInteractivity => 13 < _inputRadix;
        public bool LetterEInteractivity => 14 < _inputRadix;
        public bool LetterFInteractivity => 15 < _inputRadix;
        /// <summary>
        /// Letters stand for 10 and upward. In base 16 this is the first disabled key, since 16
        /// &lt; 16 is false.
        /// </summary>
        public bool LetterGInteractivity => 16 < _inputRadix;
        public bool LetterHInteractivity => 17 < _inputRadix;
        public bool LetterIInteractivity => 18 < _inputRadix;
        public bool LetterJInteractivity => 19 < _inputRadix;

        /// <summary>
        /// The unit enum type of the converter: a UnitsNet unit, CurrencyConverterUnit or
        /// NumberSystemUnit.
        /// </summary>
        public Type PassedUnit { get; set; }

        public string SecondEquation
        {
            get => _secondEquation;
            set
            {
                if (string.Equals(_secondEquation, value, StringComparison.Ordinal))
                    return;
                _secondEquation = value;
                OnPropertyChanged();
            }
        }

        public string SecondEquationSIUnit
        {
            get => _secondEquationSIUnit;
            set
            {
                if (string.Equals(_secondEquationSIUnit, value, StringComparison.Ordinal))
                    return;
                _secondEquationSIUnit = value;
                OnPropertyChanged();
            }
        }

        public Color SecondEquationTxtColor
        {
            get => _secondEquationTxtColor;
            set
            {
                if (_secondEquationTxtColor == value)
                    return;
                _secondEquationTxtColor = value;
                OnPropertyChanged();
            }
        }

        #endregion props

        #region constructor

        public UnitConvertersPageViewModel(AppConfigService appConfigService, UnitConverterService unitConverterService)
        {
            _appConfigService = appConfigService;
            _unitConverterService = unitConverterService;

            // All Clear sets the input line to "0", which also converts it into the other line.
            AllClearCmd = new Command(() => Input = "0");
            ChangeSelectedEquationCmd = new Command<EquationArea>(SelectEquation);
            ChangeUnitCmd = new AsyncSingleCommand<EquationArea>(ChangeUnit);
            ManipulateFavoriteCmd = new Command(ManipulateFavorite);

            // The service reports through this event when currency fetching starts and stops, and
            // the handler passes that on to the busy flag.
            _unitConverterService.OnFetchingCurrencyData += FetchingCurrencyData;
        }

        #endregion constructor
    }
}
