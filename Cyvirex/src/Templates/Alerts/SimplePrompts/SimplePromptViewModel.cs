/*
 * Backs the prompt popup. Each property setter returns early on an unchanged value and otherwise
 * raises a change notification, and setting Response also recomputes IsOkTappable. OnAppearing
 * creates a new completion source every time, and GetResult exposes its task. OK completes that
 * task with Response and Cancel with an empty string, and both then close the popup through the
 * navigation service.
 */
using System;
using System.Threading.Tasks;
using Cyvirex.Helpers.Command;
using Cyvirex.ViewModels.Base;
using Xamarin.Forms;

namespace Cyvirex.Templates.Alerts.SimplePrompts
{
    public class SimplePromptViewModel : PopupViewModel
    {
        private string initialValue;
        private bool isOkTappable;
        private Keyboard keyboard;
        private int maxLength;
        private string placeHolder;
        private string response;
        private TaskCompletionSource<string> _process;

        #region Properties

        public string InitialValue
        {
            get => initialValue;
            set
            {
                // string.Equals treats two nulls as equal, so assigning null over null raises no
                // notification.
                if (string.Equals(initialValue, value))
                    return;
                initialValue = value;
                OnPropertyChanged();
            }
        }

        public bool IsOkTappable
        {
            get => isOkTappable;
            set
            {
                if (isOkTappable == value)
                    return;
                isOkTappable = value;
                OnPropertyChanged();
            }
        }

        public Keyboard Keyboard
        {
            get => keyboard;
            set
            {
                // Keyboard is a reference type, so the static object Equals is used, which handles
                // a null on either side.
                if (Equals(keyboard, value))
                    return;
                keyboard = value;
                OnPropertyChanged();
            }
        }

        public int MaxLength
        {
            get => maxLength;
            set
            {
                if (maxLength == value)
                    return;
                maxLength = value;
                OnPropertyChanged();
            }
        }

        public string Placeholder
        {
            get => placeHolder;
            set
            {
                if (string.Equals(placeHolder, value))
                    return;
                placeHolder = value;
                OnPropertyChanged();
            }
        }

        public string Response
        {
            get => response;
            set
            {
                if (string.Equals(response, value))
                    return;
                response = value;
                // ResponseChanged runs first, so the IsOkTappable notification is raised before
                // the Response notification.
                ResponseChanged();
                OnPropertyChanged();
            }
        } //The entry text

        #endregion

        public SimplePromptViewModel()
        {
            CancelCmd = new AsyncSingleCommand(Cancel);
            OKCmd = new AsyncSingleCommand(OK);
        }
        
        private Task Cancel()
        {    
            // Cancel always completes with an empty string, never with null.
            _process.SetResult(string.Empty);
    
            return NavigationService.ClosePopupAsync();
        }
            
        public Task<string> GetResult()
        {
            return _process.Task;
        }

        private Task OK()
        {    
            // If the entry text was never set, Response is still null, and the task completes with
            // null.
            _process.SetResult(Response);
    
            return NavigationService.ClosePopupAsync();
        }

        public override void OnAppearing()
        {
            // A new source on each appearance lets a reused view model answer again. A task handed
            // out on an earlier appearance keeps its own result.
            _process = new TaskCompletionSource<string>();
        }
        
        private void ResponseChanged()
        {
            // Example: null gives false, three spaces gives false, and "a" gives true.
            IsOkTappable = !string.IsNullOrWhiteSpace(Response);
        }
    }
}
