/*
 * Backs a popup that asks for one name. OK broadcasts the name on AppMessages.PersonAdded through
 * MessagingCenter and then closes, while Cancel only closes. The name reaches whoever subscribed
 * to that message before the popup opened.
 */
using System;
using System.Threading.Tasks;
using Constants;
using Cyvirex.Helpers.Command;
using Cyvirex.ViewModels.Base;
using Xamarin.Forms;

namespace Views.Menu.SplitBill.AddPersonPopups
{
    /// <summary>
    /// OK sends the typed name as AppMessages.PersonAdded and closes; a blank name is not sent.
    /// </summary>
    public class AddPersonPopupViewModel : PopupViewModel
    {
        private string _personName;

        public string PersonName
        {
            get => _personName;
            set
            {
                if (string.Equals(_personName, value, StringComparison.Ordinal))
                    return;
                _personName = value;
                OnPropertyChanged();
            }
        }

        public AddPersonPopupViewModel() : base()
        {
            CancelCmd = new AsyncSingleCommand(NavigationService.ClosePopupAsync);
            OKCmd = new AsyncSingleCommand(AddPerson);
        }

        Task AddPerson()
        {
            if (!string.IsNullOrWhiteSpace(PersonName))
                MessagingCenter.Send<object, string>(new object(), AppMessages.PersonAdded, PersonName);
            // The popup closes even when the name was blank and nothing was sent.
            return NavigationService.ClosePopupAsync();
        }
    }
}
