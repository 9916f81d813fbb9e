/*
 * Keeps a bill split among a list of people. The total, each entry's text, the split type and the
 * currency all lead into Calculate, which turns every contribution into an amount and then writes
 * the summary lines, the sum, the completion flag and a fresh chart. People arrive one at a time
 * from AddPersonPopup, and the currency from UnitsPopup. Each arrives through a MessagingCenter
 * subscription that is opened just before its popup and dropped when the answer comes back. A
 * guard flag stops Calculate from re-entering itself while it rewrites equal shares.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Constants;
using Cyvirex.Constants;
using Cyvirex.Helpers.Command;
using Cyvirex.Templates.Charts;
using Cyvirex.ViewModels.Base;
using Enums;
using Extensions;
using Models;
using Services.AppConfigServices;
using Services.UnitConverterServices;
using Views.Menu.SplitBill.AddPersonPopups;
using Views.Menu.UnitsPopups;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;
using MenuItem = Enums.MenuItem;

namespace Views.Menu.SplitBill
{
    /// <summary>
    /// Each person's contribution is an equal share of the total, a typed percent of it or a typed
    /// amount, by split type; the summary lines, the sum, the status and the chart follow every
    /// change.
    /// </summary>
    public class SplitBillPageViewModel : BaseViewModel
    {
        private readonly AppConfigService _appConfigService;
        private readonly UnitConverterService _unitConverterService;

        private ColumnDefinitionCollection _contributionsColumn;
        private double _contributionSummaryCollHeight;
        private Chart _currentContributionChart;
        private decimal _currentContributions;
        private Color _favoriteBtnTextColor;
        private bool _isCalculating;
        private bool _isComplete;
        private double _personAndContributionCollHeight;
        private string _selectedCurrency;
        private int _selectedCurrencyId;
        private SplitBillType _splitBillType;
        private string _totalBill;

        #region private methods

        private static Color ResourceColor(string key) => (Color)Application.Current.Resources[key];

        /// <summary>
        /// Null, empty or unreadable text counts as 0. NumberStyles.Number also accepts a sign and
        /// group separators, so "-1,250.5" reads as -1250.5.
        /// </summary>
        private static decimal Parse(string value) =>
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ? result : 0;

        /// <summary>
        /// In equal mode the total is divided by the head count, so 90 among 3 gives 30 each,
        /// whatever anyone typed. In percentage mode the text is read as a percent, so "25" of 200
        /// gives 50. Any other type takes the typed text as the amount itself. Calculate calls this
        /// only once per person, so the equal division never sees a count of 0.
        /// </summary>
        private decimal Amount(SplitBillModel person, decimal total) => SplitBillType switch
        {
            SplitBillType.Equal => total / PersonAndContributionCollection.Count,
            SplitBillType.Percentage => Parse(person.Contribution) * total / 100,
            _ => Parse(person.Contribution)
        };

        private void Calculate()
        {
            // Setting a share changes its entry, whose TextChanged comes back here.
            if (_isCalculating)
                return;
            _isCalculating = true;

            // An empty or unreadable total reads as 0. All shares then become 0.00, and the bill
            // cannot be complete outside percentage mode.
            var total = Parse(TotalBill);
            var people = PersonAndContributionCollection;
            // Equal shares are written back into the entries, fixed at two decimals with a point,
            // so 100 among 3 gives "33.33" each.
            if (SplitBillType == SplitBillType.Equal)
                foreach (var person in people)
                    person.Contribution = Amount(person, total).ToString("0.00", CultureInfo.InvariantCulture);

            // The amounts are computed once into a list, so the summaries, the sum and the chart
            // entries all use the same values by index.
            var amounts = people.Select(person => Amount(person, total)).ToList();
            for (var i = 0; i < people.Count; i++)
                people[i].ContributionSummary = $"{SelectedCurrency} {amounts[i]:N2}";

            CurrentContributions = amounts.Sum();
            // Percentage mode is complete when the typed percents add up to exactly 100, whatever
            // the total. Other modes need a positive total that the amounts match to the cent.
            // With a total of 100, amounts of 40 and 60.004 count as complete, while 40 and 59.99
            // do not. An equal three-way split of 100 also rounds back to 100.00.
            IsComplete = SplitBillType == SplitBillType.Percentage
                ? people.Sum(person => Parse(person.Contribution)) == 100
                : total > 0 && Math.Round(CurrentContributions, 2) == Math.Round(total, 2);

            var color = ResourceColor(AppColorResources.AdaptiveOrange);
            // A new Chart replaces the old one on every pass. It has one entry per person in list
            // order, all in the adaptive orange resource color.
            CurrentContributionChart = new Chart
            {
                Entries = people.Select((person, i) => new ChartEntry((float)amounts[i])
                {
                    Color = color,
                    Label = person.Name,
                    ValueLabel = $"{SelectedCurrency} {amounts[i]:N2}"
                }).ToList()
            };

            _isCalculating = false;
        }

        private void SplitBillTypeTapped()
        {
            // Moves to the next type by its number and wraps after the last. With n members the
            // value runs 0, 1, …, n-1, 0, which reaches each member only when they are numbered 0
            // to n-1.
            SplitBillType = (SplitBillType)(((int)SplitBillType + 1) % Enum.GetValues(typeof(SplitBillType)).Length);

            // A typed value means something else in the new mode.
            foreach (var person in PersonAndContributionCollection)
                person.Contribution = null;

            // The column layout is redone before Calculate, so the entry's position matches the
            // new type when the new values appear.
            SetContributionsColumn();
            Calculate();
        }

        /// <summary>
        /// Icon, name, then the currency and the entry, or in percentage mode the entry and "%".
        /// </summary>
        private void SetContributionsColumn() =>
            ContributionsColumn = SplitBillType == SplitBillType.Percentage
                ? Columns.Define(Auto, Star, 100, Auto)
                : Columns.Define(Auto, Star, Auto, 100);

        private Task AddPerson()
        {
            // Dropping any earlier subscription first keeps exactly one handler. A cancelled popup
            // leaves its subscription behind, and this step replaces it, so a name is still added
            // only once.
            MessagingCenter.Unsubscribe<object, string>(this, AppMessages.PersonAdded);
            MessagingCenter.Subscribe<object, string>(this, AppMessages.PersonAdded, (_, name) => PersonAdded(name));

            return NavigationService.OpenPopupAsync<AddPersonPopup>();
        }

        private void PersonAdded(string name)
        {
            // The subscription ends with the first name. A later broadcast of this message adds
            // nobody until AddPerson subscribes again.
            MessagingCenter.Unsubscribe<object, string>(this, AppMessages.PersonAdded);

            PersonAndContributionCollection.Add(new SplitBillModel { Name = name });

            // The row height comes from the DefaultGridHeight app resource, converted with the
            // invariant culture, and both lists get it.
            var rowHeight = Convert.ToDouble(Application.Current.Resources[BaseLayouts.DefaultGridHeight], CultureInfo.InvariantCulture);
            PersonAndContributionCollHeight = rowHeight;
            ContributionSummaryCollHeight = rowHeight;
            // In equal mode this splits the shares again to include the new person, so 90 split
            // between 2 and then 3 goes from 45 each to 30 each.
            Calculate();
        }

        private Task OpenCurrencyUnitPopup(int selectedCurrencyId)
        {
            // As in AddPerson, only one UnitChanged handler exists at a time.
            MessagingCenter.Unsubscribe<object, Tuple<EquationArea, int>>(this, AppMessages.UnitChanged);
            MessagingCenter.Subscribe<object, Tuple<EquationArea, int>>(this, AppMessages.UnitChanged, (_, unit) => CurrencyChanged(unit.Item2));

            // The popup gets the currency unit type, the Top area and the current currency id. The
            // returned tuple's area is ignored, and only its id is used.
            return NavigationService.OpenPopupAsync<UnitsPopup>(typeof(CurrencyConverterUnit), EquationArea.Top, selectedCurrencyId);
        }

        private void CurrencyChanged(int currencyId)
        {
            // The subscription ends with the first answer.
            MessagingCenter.Unsubscribe<object, Tuple<EquationArea, int>>(this, AppMessages.UnitChanged);

            SelectedCurrencyId = currencyId;
            // The id is mapped back to its currency enum value and then to its symbol text.
            // Calculate writes that text in front of every summary and chart value.
            SelectedCurrency = _unitConverterService.GetSIUnit(_unitConverterService.GetUnitById(typeof(CurrencyConverterUnit), currencyId));
            Calculate();
        }

        private void ManipulateFavorite() =>
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.SplitBill).ToFavoriteColor();

        #endregion private methods

        /// <summary>
        /// Every keystroke in a person's entry.
        /// </summary>
        public void ContributionChanged(object sender, TextChangedEventArgs e)
        {
            // The entry's binding context names the person, and the new text is stored before
            // Calculate reads it. When Calculate itself rewrote the entry, the guard makes the
            // call below return at once.
            if ((sender as BindableObject)?.BindingContext is SplitBillModel person)
                person.Contribution = e.NewTextValue;
            // This recalculates even when the sender has no SplitBillModel context.
            Calculate();
        }

        #region commands

        public ICommand AddPersonCmd { get; }

        public ICommand ManipulateFavoriteBtnCmd { get; }

        public ICommand OpenCurrencyUnitPopupCmd { get; }

        public ICommand SplitBillTypeTappedCmd { get; }

        #endregion commands

        #region props

        public ColumnDefinitionCollection ContributionsColumn
        {
            get => _contributionsColumn;
            set
            {
                if (Equals(_contributionsColumn, value))
                    return;
                _contributionsColumn = value;
                OnPropertyChanged();
            }
        }

        public double ContributionSummaryCollHeight
        {
            get => _contributionSummaryCollHeight;
            set
            {
                if (_contributionSummaryCollHeight == value)
                    return;
                _contributionSummaryCollHeight = value;
                OnPropertyChanged();
            }
        }

        public Chart CurrentContributionChart
        {
            get => _currentContributionChart;
            set
            {
                if (Equals(_currentContributionChart, value))
                    return;
                _currentContributionChart = value;
                OnPropertyChanged();
            }
        }

        public decimal CurrentContributions
        {
            get => _currentContributions;
            set
            {
                if (_currentContributions == value)
                    return;
                _currentContributions = value;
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

        public bool IsComplete
        {
            get => _isComplete;
            set
            {
                if (_isComplete == value)
                    return;
                _isComplete = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<SplitBillModel> PersonAndContributionCollection { get; } = new ObservableCollection<SplitBillModel>();

        public double PersonAndContributionCollHeight
        {
            get => _personAndContributionCollHeight;
            set
            {
                if (_personAndContributionCollHeight == value)
                    return;
                _personAndContributionCollHeight = value;
                OnPropertyChanged();
            }
        }

        public string SelectedCurrency
        {
            get => _selectedCurrency;
            set
            {
                if (string.Equals(_selectedCurrency, value, StringComparison.Ordinal))
                    return;
                _selectedCurrency = value;
                OnPropertyChanged();
            }
        }

        public int SelectedCurrencyId
        {
            get => _selectedCurrencyId;
            set
            {
                if (_selectedCurrencyId == value)
                    return;
                _selectedCurrencyId = value;
                OnPropertyChanged();
            }
        }

        public SplitBillType SplitBillType
        {
            get => _splitBillType;
            set
            {
                if (_splitBillType == value)
                    return;
                _splitBillType = value;
                OnPropertyChanged();
            }
        }

        public string TotalBill
        {
            get => _totalBill;
            set
            {
                if (string.Equals(_totalBill, value, StringComparison.Ordinal))
                    return;
                _totalBill = value;
                OnPropertyChanged();
                // Every change to the total recalculates after the change notice goes out.
                Calculate();
            }
        }

        #endregion props

        #region constructor

        public SplitBillPageViewModel(AppConfigService appConfigService, UnitConverterService unitConverterService)
        {
            _appConfigService = appConfigService;
            _unitConverterService = unitConverterService;

            AddPersonCmd = new AsyncSingleCommand(AddPerson);
            ManipulateFavoriteBtnCmd = new Command(ManipulateFavorite);
            OpenCurrencyUnitPopupCmd = new AsyncSingleCommand<int>(OpenCurrencyUnitPopup);
            SplitBillTypeTappedCmd = new Command(SplitBillTypeTapped);

            // The currency is set before the first Calculate so the summaries start with a symbol.
            // With nobody added yet, that first pass gives a sum of 0 and an empty chart.
            SelectedCurrencyId = _unitConverterService.GetIdByUnit(CurrencyConverterUnit.USD);
            SelectedCurrency = _unitConverterService.GetSIUnit(CurrencyConverterUnit.USD);
            SetContributionsColumn();
            Calculate();
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.SplitBill, checkIfFavorite: true).ToFavoriteColor();
        }

        #endregion constructor
    }
}
