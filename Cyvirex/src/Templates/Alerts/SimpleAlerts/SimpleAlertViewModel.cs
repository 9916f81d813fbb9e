/*
 * Holds the alert's texts and turns a button tap into a result. OnAppearing creates a fresh
 * completion source, and GetResult exposes its task. OK completes it with true and Cancel with
 * false, and each then closes the popup through the navigation service.
 */
using System.Threading.Tasks;
using Cyvirex.Helpers.Command;
using Cyvirex.ViewModels.Base;

namespace Cyvirex.Templates.Alerts.SimpleAlerts
{
    public class SimpleAlertViewModel : PopupViewModel
    {
        private TaskCompletionSource<object> _process;

        public SimpleAlertViewModel()
        {                    
            CancelCmd   = new AsyncSingleCommand(Cancel);
            OKCmd       = new AsyncSingleCommand(OK);
        }

        async Task Cancel()
        {
            // Completing an already completed source throws, so each appearance accepts only one
            // answer.
            _process.SetResult(false);
    
            await NavigationService.ClosePopupAsync();
        }

        public Task<object> GetResult()
        {
            return _process.Task;
        }

        async Task OK()
        {    
            _process.SetResult(true);
    
            await NavigationService.ClosePopupAsync();
        }

        //Create the Task Completion Source up on the Appearing event
        public override void OnAppearing()
        {
            _process = new TaskCompletionSource<object>();
        }
    }
}
