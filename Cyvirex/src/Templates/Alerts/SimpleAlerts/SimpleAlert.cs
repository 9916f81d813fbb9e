/*
 * Builds a popup alert with a heading, a message and either a lone OK button or Cancel and OK
 * buttons, all bound to a SimpleAlertViewModel. The constructor copies the texts into the view
 * model inside its base call, so PopupBase receives it already filled. Build then lays out the
 * labels and buttons. GetResult hands back the view model's pending task, which completes with
 * true for OK or false for Cancel. Margins, alignment and font size differ between Android and
 * every other platform.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyvirex.Templates.Buttons.FrameButtons;
using Cyvirex.Templates.Buttons.PopupButtons;
using Cyvirex.Templates.Labels.Popup;
using Cyvirex.Templates.Misc;
using Cyvirex.Templates.Popups.PopupBases;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Cyvirex.Templates.Alerts.SimpleAlerts
{
    public class SimpleAlert : PopupBase<SimpleAlertViewModel>
    {
        public SimpleAlert(SimpleAlertViewModel vm, string heading, string message, string okText, string cancelText)
            : base(GetViewModel(vm, heading, message, okText, cancelText)) { }

        public override void Build()
        {
            // Android gets start-aligned message text, wider header margins and no spacer before
            // the buttons; other platforms center the message and add a 30-unit spacer.
            var isAndroid = Device.RuntimePlatform == Device.Android;
            ContentStack.AddRows(
                new PopupHeaderLabel
                {
                    Margin = isAndroid ? new Thickness(15, 11, 15, 0) : new Thickness(0, 10, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                }.Bind(Label.TextProperty, nameof(SimpleAlertViewModel.Heading), source: ViewModel),

                new PopupHeaderMessageLabel
                {
                    HorizontalOptions = isAndroid ? LayoutOptions.StartAndExpand : LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = isAndroid ? TextAlignment.Start : TextAlignment.Center,
                    Margin = isAndroid ? new Thickness(0, 8, 0, 0) : new Thickness(0, 5, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                }.Bind(Label.TextProperty, nameof(SimpleAlertViewModel.Message), source: ViewModel),

                new Spacer(isAndroid ? 0 : 30)
                
            );

            List<PopupButton> popupButtons = new List<PopupButton>();
            
            //Add a gap above the bottom buttons
            var margin = isAndroid ? 15.5 : 3;
            var fontSize = isAndroid ? 13.5 : 16;
            
            // A null, empty or whitespace-only cancel text gives a single OK button with the top
            // gap applied. Otherwise Cancel is added before OK, and neither button gets that
            // margin.
            if (string.IsNullOrWhiteSpace(ViewModel.CancelText))
            {
                popupButtons.Add(
                    new PopupOKButton
                    {
                        FrameButtonFontSize = fontSize,
                        Margin = new Thickness(0, margin, 0, 0)
                    }.Bind(FrameButton.FrameButtonTextProperty, nameof(SimpleAlertViewModel.OKText), source: ViewModel)
                     .Bind(FrameButton.TapCommandProperty, nameof(SimpleAlertViewModel.OKCmd), source: ViewModel));
            }
            else
            {
                popupButtons.Add(
                    new PopupCancelButton
                    {
                        FrameButtonFontSize = fontSize,
                    }.Bind(FrameButton.FrameButtonTextProperty, nameof(SimpleAlertViewModel.CancelText), source: ViewModel)
                     .Bind(FrameButton.TapCommandProperty, nameof(SimpleAlertViewModel.CancelCmd), source: ViewModel)
                );
                
                popupButtons.Add(
                    new PopupOKButton
                    {
                        FrameButtonFontSize = fontSize,
                    }.Bind(FrameButton.FrameButtonTextProperty, nameof(SimpleAlertViewModel.OKText), source: ViewModel)
                     .Bind(FrameButton.TapCommandProperty, nameof(SimpleAlertViewModel.OKCmd), source: ViewModel)
                );
            }

            BottomButtons = popupButtons;
        }

        /// <summary>
        /// Runs as the argument of the base constructor call. It mutates the instance that was
        /// passed in and returns that same object, so all four texts are set before the base class
        /// stores the view model.
        /// </summary>
        static SimpleAlertViewModel GetViewModel(SimpleAlertViewModel vm, string heading, string message, string okText, string cancelText)
        {
            vm.Heading = heading;
            vm.Message = message;
            vm.OKText = okText;
            vm.CancelText = cancelText;

            return vm;
        }

        /// <summary>
        /// The task exists only after the view model's OnAppearing has created its completion
        /// source. It completes once either button's command runs.
        /// </summary>
        public Task<object> GetResult() => ViewModel.GetResult();
    }
}
