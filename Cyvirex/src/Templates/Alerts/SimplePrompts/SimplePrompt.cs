/*
 * Builds a popup prompt with a heading, a message, a text entry and Cancel and OK buttons, all
 * bound to a SimplePromptViewModel. The constructor loads the texts, placeholder, keyboard and
 * length limit into the view model inside its base call. Build binds the entry text to Response,
 * and changes to Response switch IsOkTappable, which the OK button follows. GetResult returns the
 * view model's pending task. That task completes with the typed text on OK or an empty string on
 * Cancel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyvirex.Templates.Buttons.FrameButtons;
using Cyvirex.Templates.Buttons.PopupButtons;
using Cyvirex.Templates.Entries;
using Cyvirex.Templates.Labels.Popup;
using Cyvirex.Templates.Misc;
using Cyvirex.Templates.Popups.PopupBases;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Cyvirex.Templates.Alerts.SimplePrompts
{
    public class SimplePrompt : PopupBase<SimplePromptViewModel>
    {
        public SimplePrompt(SimplePromptViewModel vm, string heading, string message, string okText, string cancelText, string placeHolder, Keyboard keyboard, int maxLength)
            : base(GetViewModel(vm, heading, message, okText, cancelText, placeHolder, keyboard, maxLength)) { }

        public override void Build()
        {
            var isAndroid = Device.RuntimePlatform == Device.Android;
            // Thickness(0, -6) leaves the horizontal padding at zero and pulls the top and bottom
            // padding in by 6 units on Android only.
            if (isAndroid)
                ContentStack.Padding = new Thickness(0, -6);

            //Add the Header Labels
            ContentStack.AddRows(
                new PopupHeaderLabel
                {
                    Margin = isAndroid ? new Thickness(15, 16, 15, 0) : new Thickness(5,12),
                    HorizontalOptions = isAndroid ? LayoutOptions.StartAndExpand : LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = isAndroid ? TextAlignment.Start : TextAlignment.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                }.Bind(Label.TextProperty, nameof(SimplePromptViewModel.Heading), source: ViewModel),

                new PopupHeaderMessageLabel
                {
                    Margin = isAndroid ? new Thickness(0, 16, 0, 0) : 0,
                    HorizontalOptions = isAndroid ? LayoutOptions.StartAndExpand : LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = isAndroid ? TextAlignment.Start : TextAlignment.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                }.Bind(Label.TextProperty, nameof(SimplePromptViewModel.Message), source: ViewModel),
                
                new Spacer(isAndroid ? 0 : 15),
                
                new PopupEntry()
                    .Bind(PopupEntry.TextProperty, nameof(SimplePromptViewModel.Response), source: ViewModel)
                    .Bind(PopupEntry.KeyboardProperty, nameof(SimplePromptViewModel.Keyboard), source: ViewModel)
                    .Bind(PopupEntry.MaxLengthProperty, nameof(SimplePromptViewModel.MaxLength), source: ViewModel)
                    .Bind(PopupEntry.PlaceholderProperty, nameof(SimplePromptViewModel.Placeholder), source: ViewModel)
                    .Assign(out PopupEntry popupEntry)
                    .Invoke(entry => { entry.SizeChanged += (_, _) =>
                    {
                        // On each size change, Android pins HeightRequest to the entry's measured
                        // height and other platforms fix it at 28. popupEntry is assigned by
                        // Assign earlier in the chain, so the handler refers to this same entry.
                        popupEntry.HeightRequest = isAndroid ? popupEntry.Height : 28;
                    };}),

                new Spacer(isAndroid ? 0 : 15)
            );

            //Sets the Button Rows
            var margin = isAndroid ? 2 : 3;
            var fontSize = isAndroid ? 13.5 : 16;
            
            // Cancel always comes first, then OK. OK's IsTappable is bound to IsOkTappable, which
            // starts false and turns true only once Response holds non-whitespace text.
            BottomButtons = new List<PopupButton>
            {
                new PopupCancelButton
                {
                    FrameButtonFontSize = fontSize,
                    Margin = new Thickness(0, margin, 0, 0),
                }.Bind(FrameButton.FrameButtonTextProperty, nameof(SimplePromptViewModel.CancelText), source: ViewModel)
                    .Bind(FrameButton.TapCommandProperty, nameof(SimplePromptViewModel.CancelCmd), source: ViewModel),
            
                new PopupOKButton
                {
                    FrameButtonFontSize = fontSize,
                    Margin = new Thickness(0, margin, 0, 0),
                }.Bind(PopupOKButton.IsTappableProperty, nameof(SimplePromptViewModel.IsOkTappable), source: ViewModel)
                    .Bind(FrameButton.FrameButtonTextProperty, nameof(SimplePromptViewModel.OKText), source: ViewModel)
                    .Bind(FrameButton.TapCommandProperty, nameof(SimplePromptViewModel.OKCmd), source: ViewModel)
            };
        }

        /// <summary>
        /// Mutates and returns the instance passed in. Because it runs inside the base constructor
        /// call, the view model handed to PopupBase already holds all seven values when the
        /// bindings read them.
        /// </summary>
        static SimplePromptViewModel GetViewModel(SimplePromptViewModel vm, string heading, string message, string okText, string cancelText, string placeHolder, Keyboard keyboard, int maxLength)
        {
            vm.Heading = heading;
            vm.Message = message;
            vm.OKText = okText;
            vm.CancelText = cancelText;
            vm.Placeholder = placeHolder;
            vm.Keyboard = keyboard;
            vm.MaxLength = maxLength;

            return vm;
        }

        /// <summary>
        /// Usable only after the view model's OnAppearing has created the completion source. The
        /// task yields the entry text on OK and an empty string on Cancel.
        /// </summary>
        public Task<string> GetResult() => ViewModel.GetResult();
    }
}
