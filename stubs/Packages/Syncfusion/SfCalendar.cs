// Stands in for Syncfusion.SfCalendar.XForms (the calendar the app derives from, with a selectable
// date) and Syncfusion.Licensing (the licence key is recorded, nothing is validated).
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.SfCalendar.XForms
{
    /// <summary>Holds SelectionMode nested, so it does not clash with Xamarin.Forms.SelectionMode.</summary>
    public abstract class SfCalendarBase : View
    {
        public enum SelectionMode { SingleSelection, MultiSelection, RangeSelection }
    }

    public class SfCalendar : SfCalendarBase
    {
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(SfCalendar), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => { if (newValue is DateTime date) ((SfCalendar)bindable).MoveToDate = date; });

        /// <summary>The month shown is the month of this date.</summary>
        public static readonly BindableProperty MoveToDateProperty = BindableProperty.Create(nameof(MoveToDate), typeof(DateTime), typeof(SfCalendar), DateTime.Today);

        public DateTime? SelectedDate
        {
            get => (DateTime?)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public DateTime MoveToDate
        {
            get => (DateTime)GetValue(MoveToDateProperty);
            set => SetValue(MoveToDateProperty, value);
        }

        public IList<string> CustomDayLabels { get; set; }
        public bool EnableDatesInPast { get; set; } = true;
        public bool EnableSwiping { get; set; } = true;
        public double HeaderHeight { get; set; }
        public DateTime MinDate { get; set; } = DateTime.MinValue;
        public SelectionMode SelectionMode { get; set; }
        public bool ShowLeadingAndTrailingDays { get; set; }
        public MonthViewSettings MonthViewSettings { get; set; } = new MonthViewSettings();

        View _headerView;
        /// <summary>Shown above the month, as a child of the calendar.</summary>
        public View HeaderView
        {
            get => _headerView;
            set
            {
                if (_headerView != null) _headerView.Parent = null;
                _headerView = value;
                if (value != null) value.Parent = this;
            }
        }
    }

    public class MonthViewSettings : BindableObject
    {
        public static readonly BindableProperty CurrentMonthTextColorProperty = BindableProperty.Create(nameof(CurrentMonthTextColor), typeof(Color), typeof(MonthViewSettings), Color.Default);
        public static readonly BindableProperty DayHeaderTextColorProperty = BindableProperty.Create(nameof(DayHeaderTextColor), typeof(Color), typeof(MonthViewSettings), Color.Default);
        public static readonly BindableProperty DateSelectionColorProperty = BindableProperty.Create(nameof(DateSelectionColor), typeof(Color), typeof(MonthViewSettings), Color.Default);
        public static readonly BindableProperty TodayBorderColorProperty = BindableProperty.Create(nameof(TodayBorderColor), typeof(Color), typeof(MonthViewSettings), Color.Default);
        public static readonly BindableProperty TodaySelectionBackgroundColorProperty = BindableProperty.Create(nameof(TodaySelectionBackgroundColor), typeof(Color), typeof(MonthViewSettings), Color.Default);
        public static readonly BindableProperty TodayTextColorProperty = BindableProperty.Create(nameof(TodayTextColor), typeof(Color), typeof(MonthViewSettings), Color.Default);

        public Color CurrentMonthTextColor { get => (Color)GetValue(CurrentMonthTextColorProperty); set => SetValue(CurrentMonthTextColorProperty, value); }
        public Color DayHeaderTextColor { get => (Color)GetValue(DayHeaderTextColorProperty); set => SetValue(DayHeaderTextColorProperty, value); }
        public Color DateSelectionColor { get => (Color)GetValue(DateSelectionColorProperty); set => SetValue(DateSelectionColorProperty, value); }
        public Color TodayBorderColor { get => (Color)GetValue(TodayBorderColorProperty); set => SetValue(TodayBorderColorProperty, value); }
        public Color TodaySelectionBackgroundColor { get => (Color)GetValue(TodaySelectionBackgroundColorProperty); set => SetValue(TodaySelectionBackgroundColorProperty, value); }
        public Color TodayTextColor { get => (Color)GetValue(TodayTextColorProperty); set => SetValue(TodayTextColorProperty, value); }

        /// <summary>
        /// These are plain properties here, so they cannot be bound or styled, unlike Syncfusion,
        /// where they are bindable.
        /// </summary>
        public Color CurrentMonthBackgroundColor { get; set; }
        public string DayCellFontFamily { get; set; }
        public Color DayHeaderBackgroundColor { get; set; }
        public string DayHeaderFontFamily { get; set; }
        public Color DisabledBackgroundColor { get; set; }
        public Color HeaderBackgroundColor { get; set; }
        public Color PreviousMonthBackgroundColor { get; set; }
        public Color PreviousMonthTextColor { get; set; }
    }
}

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>The key the app registered; nothing checks it.</summary>
        public static string RegisteredLicense { get; private set; }

        public static void RegisterLicense(string licenseKey) => RegisteredLicense = licenseKey;
    }
}
