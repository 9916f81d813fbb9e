/*
 * Shows a date-picking popup: a header label, a calendar and Cancel/OK buttons, all bound to a
 * CalendarPopupViewModel. The constructor fills the view model through GetViewModel before handing
 * it to the base class, so the header text and starting date are already set when Build binds to
 * them. Tapping the calendar header runs the month-and-year command with the current SelectedDate
 * as its parameter.
 */
using System;
using System.Collections.Generic;
using LiveSharp;
using Cyvirex.Templates.Buttons.PopupButtons;
using Cyvirex.Templates.Calendars;
using Cyvirex.Templates.Labels.Popup;
using Cyvirex.Templates.Popups.PopupBases;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Cyvirex.Templates.Buttons.FrameButtons.FrameButton;
using static Views.Menu.Age.Calendar.CalendarPopup;

namespace Views.Menu.Age.Calendar
{
    using Calendar = Cyvirex.Templates.Calendars.Calendar;

    public class CalendarPopup : PopupBase<CalendarPopupViewModel>
    {
        /// <summary>
        /// GetViewModel runs inside the base-constructor argument, which is the only point where
        /// the view model can be filled before base construction.
        /// </summary>
        public CalendarPopup(CalendarPopupViewModel vm, string calendarHeader, DateTime passedDate)
            : base(GetViewModel(vm, calendarHeader, passedDate))
        {
        }

        public override void Build()
        {
            // These bindings give no source, so they resolve against the popup's BindingContext.
            // The calendar's MoveToDate and SelectedDate are both bound to the single SelectedDate
            // value, so changing that value drives both properties.
            ContentStack.AddRows(

                // Calendar Popup Page Header

                new PopupHeaderLabel
                {
                    FontFamily = Constants.AppFonts.DefaultBold
                }.Bind(Label.TextProperty, nameof(ViewModel.CalendarPopupHeader))
                .Margins(20, 20, 20, 0),

                new Calendar()
                .Bind(Calendar.HeaderViewTappedCmdProperty, nameof(ViewModel.OpenMonthAndYearPopupCmd))
                .Bind(Calendar.HeaderViewTappedCmdParamProperty, nameof(ViewModel.SelectedDate))
                .Bind(Calendar.MoveToDateProperty, nameof(ViewModel.SelectedDate))
                .Bind(Calendar.SelectedDateProperty, nameof(ViewModel.SelectedDate))
                .DynamicResources((Calendar.CurrentMonthTextColorProperty, Constants.AppColorResources.CalendarTextColor),
                    (Calendar.DayHeaderTextColorProperty, Constants.AppColorResources.CalendarTextColor),
                    (Calendar.DateSelectionColorProperty, Constants.AppColorResources.AdaptiveOrange),
                    (Calendar.HeaderTextColorProperty, Constants.AppColorResources.AdaptiveLabelColor),
                    (Calendar.TodayBorderColorProperty, Constants.AppColorResources.AdaptiveOrange),
                    (Calendar.TodaySelectionBackgroundColorProperty, Constants.AppColorResources.AdaptiveOrange),
                    (Calendar.TodayTextColorProperty, Constants.AppColorResources.CalendarTextColor))

            );

            // Popup Buttons

            BottomButtons = new List<PopupButton>()
            {
                // Cancel button

                new PopupCancelButton()
                .Bind(TapCommandProperty, nameof(ViewModel.CancelCmd))
                .DynamicResource(FrameButtonTextColorProperty, Constants.AppColorResources.PopupBottomBtnsTextColor),

                //OK button

                new PopupOKButton()
                .Bind(TapCommandProperty, nameof(ViewModel.OKCmd))
                .DynamicResource(FrameButtonTextColorProperty, Constants.AppColorResources.PopupBottomBtnsTextColor),
            };
        }

        /// <summary>
        /// Mutates the given instance and returns it rather than creating a new one. For example, a
        /// calendarHeader of "Birth Date" gives CalendarHeader "Select Birth Date" and
        /// CalendarPopupHeader "Birth Date"; the header label in Build shows only the latter.
        /// </summary>
        private static CalendarPopupViewModel
            GetViewModel(CalendarPopupViewModel vm, string calendarHeader, DateTime passedDate)
        {
            vm.CalendarHeader = $"Select {calendarHeader}";
            vm.CalendarPopupHeader = calendarHeader;
            vm.SelectedDate = passedDate;
            return vm;
        }
    }
}
