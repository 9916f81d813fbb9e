/*
 * Holds the date picked in the calendar popup and hands it back to whoever opened the popup. OK
 * broadcasts SelectedDate over MessagingCenter under DateSelected and then closes, while Cancel
 * only closes. Opening the month-and-year popup first registers a one-shot handler for
 * MonthAndYearSelected, and the reply from that popup replaces SelectedDate. The handler is
 * removed before each new registration and again when it fires, so each open applies at most one
 * reply.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Constants;
using Cyvirex.Helpers.Command;
using Cyvirex.ViewModels.Base;
using Views.Menu.Age.Calendar.MonthAndYear;
using Xamarin.Forms;

namespace Views.Menu.Age.Calendar
{
    /// <summary>
    /// OK sends the selected date as AppMessages.DateSelected and closes; the month and year chosen
    /// from the header move the selection, and with it the calendar.
    /// </summary>
    public class CalendarPopupViewModel : PopupViewModel
    {
        private string _calendarHeader;
        private string _calendarPopupHeader;
        private DateTime _selectedDate;

        public string CalendarHeader
        {
            get => _calendarHeader;
            set
            {
                if (string.Equals(_calendarHeader, value, StringComparison.Ordinal))
                    return;
                _calendarHeader = value;
                OnPropertyChanged();
            }
        }

        public string CalendarPopupHeader
        {
            get => _calendarPopupHeader;
            set
            {
                if (string.Equals(_calendarPopupHeader, value, StringComparison.Ordinal))
                    return;
                _calendarPopupHeader = value;
                OnPropertyChanged();
            }
        }

        public ICommand OpenMonthAndYearPopupCmd { get; }

        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                if (_selectedDate == value)
                    return;
                _selectedDate = value;
                OnPropertyChanged();
            }
        }

        public CalendarPopupViewModel() : base()
        {
            CancelCmd = new AsyncSingleCommand(NavigationService.ClosePopupAsync);
            OKCmd = new AsyncSingleCommand(SelectDate);
            OpenMonthAndYearPopupCmd = new AsyncSingleCommand<DateTime>(OpenMonthAndYearPopup);
        }

        Task OpenMonthAndYearPopup(DateTime date)
        {
            // Dropping any earlier handler first means repeated taps leave just one subscription,
            // so one reply is never applied twice.
            MessagingCenter.Unsubscribe<object, DateTime>(this, AppMessages.MonthAndYearSelected);
            MessagingCenter.Subscribe<object, DateTime>(this, AppMessages.MonthAndYearSelected, (_, monthAndYear) =>
            {
                // The handler removes itself on its first message, so later MonthAndYearSelected
                // messages are ignored until the popup is opened again.
                MessagingCenter.Unsubscribe<object, DateTime>(this, AppMessages.MonthAndYearSelected);
                // The whole DateTime replaces the selection, day included, and the setter notifies
                // only when the value differs.
                SelectedDate = monthAndYear;
            });

            return NavigationService.OpenPopupAsync<MonthAndYearPopup>(date);
        }

        Task SelectDate()
        {
            // The sender is a fresh object, so subscribers can match only on the message name and
            // the <object, DateTime> types; the date is sent before the popup closes.
            MessagingCenter.Send<object, DateTime>(new object(), AppMessages.DateSelected, SelectedDate);
            return NavigationService.ClosePopupAsync();
        }
    }
}
