/*
 * View model of the age calculator. It holds two dates, the date of birth and the current date,
 * and both start at today. The calendar command opens a popup for one of them and listens once for
 * its DateSelected message; each chosen date reruns Calculate. Calculate splits the span into
 * years, months and days with MonthsAndDays, writes the totals from months down to seconds as
 * grouped text, and works out the months, days and weekday until the next birthday. Each output
 * property raises PropertyChanged only when its value changes.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Constants;
using Cyvirex.Helpers.Command;
using Cyvirex.ViewModels.Base;
using Extensions;
using Interfaces;
using Services.AppConfigServices;
using Views.Menu.Age.Calendar;
using Xamarin.Forms;
using MenuItem = Enums.MenuItem;

namespace Views.Menu.Age
{
    /// <summary>
    /// The age between the date of birth and the current date, its totals and the next birthday
    /// follow every date chosen in the calendar popup.
    /// </summary>
    public class AgePageViewModel : BaseViewModel
    {
        /// <summary>
        /// Platform hook; AddToCalendarCmd hands it the DateTime bound as the command parameter.
        /// </summary>
        private readonly IAddEventToCalendar _addEventToCalendar;
        private readonly AppConfigService _appConfigService;

        private DateTime _currentDate = DateTime.Today;
        private int _currentAgeYears;
        /// <summary>
        /// Both dates begin at today, so a new view model shows an age of zero.
        /// </summary>
        private DateTime _dateOfBirth = DateTime.Today;
        private string _daysBreakdown;
        private int _extraDays;
        private int _extraMonths;
        private Color _favoriteBtnTextColor;
        private string _hoursBreakdown;
        private string _minutesBreakdown;
        private string _monthsBreakdown;
        private int _nextBirthdayDays;
        private string _nextBirthdayDayOfWeek;
        private int _nextBirthdayMonths;
        private string _secondsBreakdown;
        private string _weeksBreakdown;

        #region private methods

        private static Color ResourceColor(string key) => (Color)Application.Current.Resources[key];

        /// <summary>
        /// Whole months from one date to another, and the days left over after them.
        /// </summary>
        private static (int months, int days) MonthsAndDays(DateTime from, DateTime to)
        {
            // Counts calendar months between the two dates, then steps back one if adding them
            // overshoots. Example: from 31 Jan to 1 Mar of a leap year the count is 2, and 31 Jan
            // plus 2 months is 31 Mar, past 1 Mar, so the result is 1.
            var months = (to.Year - from.Year) * 12 + to.Month - from.Month;
            // AddMonths clamps to the month's last day, so the count is at most one too high and a
            // single step back is enough.
            if (from.AddMonths(months) > to)
                months--;
            // Days are counted from the date the whole months reach: 31 Jan plus 1 month clamps to
            // 29 Feb, leaving 1 day to 1 Mar.
            return (months, (to - from.AddMonths(months)).Days);
        }

        private void Calculate()
        {
            var (months, days) = MonthsAndDays(DateOfBirth, CurrentDate);
            // For example, 407 months becomes 33 years and 11 months.
            CurrentAgeYears = months / 12;
            ExtraMonths = months % 12;
            ExtraDays = days;

            // The day count is kept as long because the seconds would overflow int: about 100
            // years is 36,500 days, or 3,153,600,000 seconds, beyond int's 2,147,483,647.
            long totalDays = (CurrentDate - DateOfBirth).Days;
            // "N0" groups thousands in the current culture and drops decimals.
            MonthsBreakdown = months.ToString("N0");
            WeeksBreakdown = (totalDays / 7).ToString("N0");
            DaysBreakdown = totalDays.ToString("N0");
            HoursBreakdown = (totalDays * 24).ToString("N0");
            MinutesBreakdown = (totalDays * 24 * 60).ToString("N0");
            SecondsBreakdown = (totalDays * 24 * 60 * 60).ToString("N0");

            // A birthday on the current date counts as passed; the next one is a year on.
            var nextBirthday = DateOfBirth.AddYears(CurrentDate.Year - DateOfBirth.Year);
            // AddYears moves a 29 Feb birth date to 28 Feb in common years, so in those years such
            // a birthday is counted from the 28th.
            if (nextBirthday <= CurrentDate)
                nextBirthday = DateOfBirth.AddYears(CurrentDate.Year - DateOfBirth.Year + 1);
            (NextBirthdayMonths, NextBirthdayDays) = MonthsAndDays(CurrentDate, nextBirthday);
            // "dddd" gives the full weekday name in the current culture.
            NextBirthdayDayOfWeek = nextBirthday.ToString("dddd");
        }

        /// <summary>
        /// 1 opens the date of birth, 0 the current date; the date chosen comes back as
        /// AppMessages.DateSelected.
        /// </summary>
        private Task OpenCalendar(int dateType)
        {
            // Removing any earlier handler first keeps a single subscription, so a date chosen now
            // can't also reach an earlier open's dateType.
            MessagingCenter.Unsubscribe<object, DateTime>(this, AppMessages.DateSelected);
            // The lambda captures this call's dateType, which tells DateSelected which date to
            // replace.
            MessagingCenter.Subscribe<object, DateTime>(this, AppMessages.DateSelected, (_, date) => DateSelected(dateType, date));

            // The popup gets a title and the date it shows first.
            return dateType == 1
                ? NavigationService.OpenPopupAsync<CalendarPopup>("Date of Birth", DateOfBirth)
                : NavigationService.OpenPopupAsync<CalendarPopup>("Current Date", CurrentDate);
        }

        private void DateSelected(int dateType, DateTime date)
        {
            // The handler removes itself before acting, so each open accepts one DateSelected
            // message and ignores later ones until the calendar opens again.
            MessagingCenter.Unsubscribe<object, DateTime>(this, AppMessages.DateSelected);

            // Any value but 1 sets the current date; .Date drops the time of day, so differences
            // stay in whole days.
            if (dateType == 1)
                DateOfBirth = date.Date;
            else
                CurrentDate = date.Date;
            // Calculate runs after either date changes and reads both, so the outputs never mix
            // old and new dates.
            Calculate();
        }

        /// <summary>
        /// The star press; the returned flag becomes the star colour.
        /// </summary>
        private void ManipulateFavorite() =>
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.Age).ToFavoriteColor();

        #endregion private methods

        #region commands

        public ICommand AddToCalendarCmd { get; }

        public ICommand ManipulateFavoriteCmd { get; }

        public ICommand OpenCalendarCmd { get; }

        #endregion commands

        #region props

        public DateTime CurrentDate
        {
            get => _currentDate;
            set
            {
                // DateTime equality compares ticks, so choosing the same day again raises no
                // change.
                if (_currentDate == value)
                    return;
                _currentDate = value;
                OnPropertyChanged();
            }
        }

        public int CurrentAgeYears
        {
            get => _currentAgeYears;
            set
            {
                if (_currentAgeYears == value)
                    return;
                _currentAgeYears = value;
                OnPropertyChanged();
            }
        }

        public DateTime DateOfBirth
        {
            get => _dateOfBirth;
            set
            {
                if (_dateOfBirth == value)
                    return;
                _dateOfBirth = value;
                OnPropertyChanged();
            }
        }

        public string DaysBreakdown
        {
            get => _daysBreakdown;
            set
            {
                // The breakdowns are compared as ordinal strings, so a recalculation that gives
                // the same text raises nothing.
                if (string.Equals(_daysBreakdown, value, StringComparison.Ordinal))
                    return;
                _daysBreakdown = value;
                OnPropertyChanged();
            }
        }

        public int ExtraDays
        {
            get => _extraDays;
            set
            {
                if (_extraDays == value)
                    return;
                _extraDays = value;
                OnPropertyChanged();
            }
        }

        public int ExtraMonths
        {
            get => _extraMonths;
            set
            {
                if (_extraMonths == value)
                    return;
                _extraMonths = value;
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

        public string HoursBreakdown
        {
            get => _hoursBreakdown;
            set
            {
                if (string.Equals(_hoursBreakdown, value, StringComparison.Ordinal))
                    return;
                _hoursBreakdown = value;
                OnPropertyChanged();
            }
        }

        public string MinutesBreakdown
        {
            get => _minutesBreakdown;
            set
            {
                if (string.Equals(_minutesBreakdown, value, StringComparison.Ordinal))
                    return;
                _minutesBreakdown = value;
                OnPropertyChanged();
            }
        }

        public string MonthsBreakdown
        {
            get => _monthsBreakdown;
            set
            {
                if (string.Equals(_monthsBreakdown, value, StringComparison.Ordinal))
                    return;
                _monthsBreakdown = value;
                OnPropertyChanged();
            }
        }

        public int NextBirthdayDays
        {
            get => _nextBirthdayDays;
            set
            {
                if (_nextBirthdayDays == value)
                    return;
                _nextBirthdayDays = value;
                OnPropertyChanged();
            }
        }

        public string NextBirthdayDayOfWeek
        {
            get => _nextBirthdayDayOfWeek;
            set
            {
                if (string.Equals(_nextBirthdayDayOfWeek, value, StringComparison.Ordinal))
                    return;
                _nextBirthdayDayOfWeek = value;
                OnPropertyChanged();
            }
        }

        public int NextBirthdayMonths
        {
            get => _nextBirthdayMonths;
            set
            {
                if (_nextBirthdayMonths == value)
                    return;
                _nextBirthdayMonths = value;
                OnPropertyChanged();
            }
        }

        public string SecondsBreakdown
        {
            get => _secondsBreakdown;
            set
            {
                if (string.Equals(_secondsBreakdown, value, StringComparison.Ordinal))
                    return;
                _secondsBreakdown = value;
                OnPropertyChanged();
            }
        }

        public string WeeksBreakdown
        {
            get => _weeksBreakdown;
            set
            {
                if (string.Equals(_weeksBreakdown, value, StringComparison.Ordinal))
                    return;
                _weeksBreakdown = value;
                OnPropertyChanged();
            }
        }

        #endregion props

        #region constructor

        /// <summary>
        /// The container builds this view model as transient, so each resolve starts from today.
        /// Construction ends with Calculate on two equal dates: age 0, and the next birthday one
        /// year on, 12 months and 0 days away.
        /// </summary>
        public AgePageViewModel(AppConfigService appConfigService, IAddEventToCalendar addEventToCalendar)
        {
            _appConfigService = appConfigService;
            _addEventToCalendar = addEventToCalendar;
            AddToCalendarCmd = new Command<DateTime>(_addEventToCalendar.AddToCalendar);
            ManipulateFavoriteCmd = new Command(ManipulateFavorite);
            OpenCalendarCmd = new AsyncSingleCommand<int>(OpenCalendar);
            Calculate();
            // Sets the initial star colour, read with checkIfFavorite set.
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.Age, checkIfFavorite: true).ToFavoriteColor();
        }

        #endregion constructor
    }
}
