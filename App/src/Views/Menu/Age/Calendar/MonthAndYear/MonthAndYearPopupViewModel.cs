/*
 * Backs the month-and-year popup: PassedDate holds the date being shown, and OK broadcasts it
 * under MonthAndYearSelected before closing. The calendar popup's one-shot handler, registered
 * just before it opens this popup, takes that date as its new selection.
 */
using System;
using System.Threading.Tasks;
using Constants;
using Cyvirex.Helpers.Command;
using Cyvirex.ViewModels.Base;
using Xamarin.Forms;

namespace Views.Menu.Age.Calendar.MonthAndYear
{
    /// <summary>
    /// OK sends the scrolled-to date as AppMessages.MonthAndYearSelected and closes.
    /// </summary>
    public class MonthAndYearPopupViewModel : PopupViewModel
    {
        private DateTime _passedDate;

        public DateTime PassedDate
        {
            get => _passedDate;
            set
            {
                // Notifying only on a real change keeps a rebind of the same date from raising a
                // change.
                if (_passedDate == value)
                    return;
                _passedDate = value;
                OnPropertyChanged();
            }
        }

        public MonthAndYearPopupViewModel() : base()
        {
            OKCmd = new AsyncSingleCommand(SelectMonthAndYear);
        }

        Task SelectMonthAndYear()
        {
            // The date is sent before the popup closes, so the subscriber has it before control
            // returns to the calendar popup.
            MessagingCenter.Send<object, DateTime>(new object(), AppMessages.MonthAndYearSelected, PassedDate);
            return NavigationService.ClosePopupAsync();
        }
    }
}
