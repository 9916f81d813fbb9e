/*
 * Shows a popup asking for the name of a person to add to a contribution. A header, a message and
 * a borderless entry are stacked in the popup's content. Text typed into the entry is bound to the
 * view model's PersonName, and the Cancel and OK buttons run CancelCmd and OKCmd. Android gets
 * different header margins and a different entry background resource.
 */
using Cyvirex.Templates.Popups.PopupBases;

using Cyvirex.Renderers;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Cyvirex.Templates.Labels.Popup;
using Cyvirex.Templates.Buttons.PopupButtons;
using Cyvirex.Templates.Buttons.FrameButtons;
using Cyvirex.Constants;
using Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using System.Collections.Generic;
using Views.Menu.SplitBill.AddPersonPopups;

namespace Views.Menu.SplitBill.AddPersonPopups
{
    public class AddPersonPopup : PopupBase<AddPersonPopupViewModel>
    {
        public AddPersonPopup(AddPersonPopupViewModel viewModel) : base(ref viewModel) { }

        public override void Build()
        {
            // On Android the header gets margins of 15 and 4; on other platforms it gets 0 and 10.
            bool isAndroid = (Device.RuntimePlatform == "Android");

            ContentStack.AddRows(
                new PopupHeaderLabel("Add person to contribution").Margins(isAndroid ? 15 : 0, isAndroid ? 4 : 10),
                new PopupHeaderMessageLabel("Please enter the name of the person to be added to the contribution").Margins(top: 10),

                new BorderlessEntry()
                    .Bind(Entry.TextProperty, nameof(ViewModel.PersonName), source: ViewModel)
                    .Margin(15, 10)
                    .DynamicResource(BackgroundColorProperty, (Device.RuntimePlatform == "Android") ? BaseColorResources.EntryBackgroundColor : BaseColorResources.EntryFrameBackgroundColor)
                );


            // Both buttons take their text colour from the same dynamic resource, so a theme
            // change recolours them together.
            BottomButtons = new List<PopupButton>()
            {
                new PopupCancelButton().Bind(FrameButton.TapCommandProperty,nameof(ViewModel.CancelCmd), source: ViewModel)
                            .DynamicResource(FrameButton.FrameButtonTextColorProperty, AppColorResources.PopupBottomBtnsTextColor),

                new PopupOKButton().Bind(FrameButton.TapCommandProperty, nameof(ViewModel.OKCmd), source: ViewModel)
                            .DynamicResource(FrameButton.FrameButtonTextColorProperty, AppColorResources.PopupBottomBtnsTextColor),
            };

        }
    }
}
