/*
 * Shows a compact month-and-year picker: a "Done" label wired to the view model's OK command above
 * a DateScroller 150 units high. The constructor seeds the view model's PassedDate through
 * GetViewModel before base construction. The scroller's two-way binding then writes the user's
 * choice back into that same property.
 */
using System;
using LiveSharp;
using Cyvirex.Templates.Calendars;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Pages;
using Cyvirex.Templates.Popups.PopupBases;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Views.Menu.Age.Calendar.MonthAndYear;

namespace Views.Menu.Age.Calendar.MonthAndYear
{
    public class MonthAndYearPopup : PopupBase<MonthAndYearPopupViewModel>
    {
        public MonthAndYearPopup(MonthAndYearPopupViewModel vm, DateTime passedDate)
            : base(GetViewModel(vm, passedDate))
        {
        }

        /// <summary>
        /// The Done tap binding names ViewModel as its source explicitly, while the scroller's
        /// binding gives no source and resolves against the BindingContext.
        /// </summary>
        public override void Build()
        {
            ContentStack.AddRows(

            new AdaptiveLabel
            {
                FontFamily = Constants.AppFonts.DefaultRegular,
                Text = "Done"
            }
            .BindTapGesture(nameof(ViewModel.OKCmd), ViewModel)
            .Margins(0, 0, 10, 0)
            .CenterVertical()
            .End()
            .DynamicResource(Label.TextColorProperty, Constants.AppColorResources.AdaptiveLabelColor),

            new DateScroller() { DateScrollerHeight = 150 }
            .Bind(DateScroller.DateProperty, nameof(ViewModel.PassedDate), BindingMode.TwoWay)
            .DynamicResources((DateScroller.SelectedItemTextColorProperty, Constants.AppColorResources.CalendarTextColor),
            (DateScroller.BoxColorProperty, Constants.AppColorResources.MonthAndYearPickerBoxColor))

            );
        }

        /// <summary>
        /// Returns the same instance after setting PassedDate, so the caller's view model holds the
        /// starting date that the scroller displays.
        /// </summary>
        private static MonthAndYearPopupViewModel
            GetViewModel(MonthAndYearPopupViewModel viewModel, DateTime passedDate)
        {
            viewModel.PassedDate = passedDate;
            return viewModel;
        }
    }
}
