/*
 * Month and year chooser built from two Pickers in a two-column grid, with Date as the single
 * source of truth. ShowDate pushes Date into the pickers, and OnPicked builds a new Date from
 * them. _isShowingDate breaks the loop in which setting a picker index would fire OnPicked and
 * rewrite Date partway through the update. The year list runs from FirstYear to FirstYear +
 * YearCount - 1, so a picker index and its year convert by adding or subtracting FirstYear.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Cyvirex.Templates.Calendars
{
    /// <summary>
    /// Month and year chooser: one picker for the month, one for the year. Date binds two-way by
    /// default; choosing keeps the day, capped to the length of the chosen month.
    /// </summary>
    public class DateScroller : Grid
    {
        /// <summary>
        /// With 201 entries the year picker covers 1900 through 2100.
        /// </summary>
        private const int FirstYear = 1900;
        private const int YearCount = 201;

        public static readonly BindableProperty BoxColorProperty =
            BindableProperty.Create(nameof(BoxColor), typeof(Color), typeof(DateScroller), Color.Default);

        /// <summary>
        /// The default DateTime.Today is read once, when this static field initialises, not each
        /// time a DateScroller is created.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime),
            typeof(DateScroller), DateTime.Today, BindingMode.TwoWay, propertyChanged: DatePropertyChanged);

        public static readonly BindableProperty SelectedItemTextColorProperty =
            BindableProperty.Create(nameof(SelectedItemTextColor), typeof(Color), typeof(DateScroller), Color.Default);

        private readonly Picker _monthPicker;
        private readonly Picker _yearPicker;
        private bool _isShowingDate;

        public DateScroller()
        {
            ColumnDefinitions = Columns.Define(Star, Star);

            // MonthNames always has 13 entries, the last for 13-month calendars, and Take(12)
            // drops it. Month picker index i then stands for month i + 1.
            _monthPicker = NewPicker(CultureInfo.CurrentCulture.DateTimeFormat.MonthNames.Take(12).ToList());
            _yearPicker = NewPicker(Enumerable.Range(FirstYear, YearCount).Select(year => year.ToString()).ToList()).Column(1);

            Children.Add(_monthPicker);
            Children.Add(_yearPicker);
            // Needed because the property-changed callback does not fire for the default Date;
            // without this call both pickers would start with no selection.
            ShowDate();
        }

        public Color BoxColor
        {
            get => (Color)GetValue(BoxColorProperty);
            set
            {
                if (BoxColor == value) return;
                SetValue(BoxColorProperty, value);
                OnPropertyChanged();
            }
        }

        public DateTime Date
        {
            get => (DateTime)GetValue(DateProperty);
            set
            {
                if (Date == value) return;
                SetValue(DateProperty, value);
                OnPropertyChanged();
            }
        }

        public double DateScrollerHeight
        {
            get => HeightRequest;
            set => HeightRequest = value;
        }

        public Color SelectedItemTextColor
        {
            get => (Color)GetValue(SelectedItemTextColorProperty);
            set
            {
                if (SelectedItemTextColor == value) return;
                SetValue(SelectedItemTextColorProperty, value);
                OnPropertyChanged();
            }
        }

        private static void DatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is DateScroller dateScroller) dateScroller.ShowDate();
        }

        /// <summary>
        /// Both pickers subscribe to the same OnPicked, which reads the indexes of both.
        /// </summary>
        private Picker NewPicker(System.Collections.IList items) => new Picker
        {
            ItemsSource = items,
            HorizontalTextAlignment = TextAlignment.Center
        }.Bind(Picker.TextColorProperty, nameof(SelectedItemTextColor), source: this)
            .Bind(BackgroundColorProperty, nameof(BoxColor), source: this)
            .Invoke(picker => picker.SelectedIndexChanged += (_, _) => OnPicked());

        private void OnPicked()
        {
            // Ignores index changes made by ShowDate, and changes while either picker has no
            // selection (index -1).
            if (_isShowingDate || _monthPicker.SelectedIndex < 0 || _yearPicker.SelectedIndex < 0) return;

            var year = FirstYear + _yearPicker.SelectedIndex;
            var month = _monthPicker.SelectedIndex + 1;
            // Keeps the day but caps it at the month's length. For example, with Date on 31 March
            // 2023, picking February gives month 2 and year 1900 + 123 = 2023; Math.Min(31,
            // DaysInMonth(2023, 2) = 28) gives 28 February 2023.
            Date = new DateTime(year, month, Math.Min(Date.Day, DateTime.DaysInMonth(year, month)));
        }

        private void ShowDate()
        {
            // Setting SelectedIndex raises SelectedIndexChanged at once, so the flag has to be
            // true before the first assignment and cleared only after the second. Without it,
            // showing 29 February 2024 while the year picker still read 2023 would run OnPicked
            // after the month change and rewrite Date to 28 February 2023.
            _isShowingDate = true;
            _monthPicker.SelectedIndex = Date.Month - 1;
            _yearPicker.SelectedIndex = Date.Year - FirstYear;
            _isShowingDate = false;
        }
    }
}
