/*
 * Builds a Syncfusion month calendar with fixed layout and behaviour defaults, plus a custom
 * header showing the displayed month and a chevron glyph. Nine bindable properties on the calendar
 * act as the styling and command surface. The constructor binds the MonthViewSettings colours and
 * the header's text and tap gesture back to those properties with the calendar itself as binding
 * source. Setting one of them on the calendar therefore restyles the month view or header without
 * touching MonthViewSettings directly.
 */
using System;
using System.Globalization;
using Cyvirex.Constants;
using Cyvirex.Templates.Labels;
using Syncfusion.SfCalendar.XForms;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;
using Color = Xamarin.Forms.Color;

namespace Cyvirex.Templates.Calendars;

/// <summary>
/// Wraps SfCalendar so consumers style it through flat bindable properties instead of reaching into
/// MonthViewSettings and HeaderView.
/// </summary>
public class Calendar : SfCalendar
{
    /// <summary>
    /// Each property here is TwoWay and defaults to default(Color) or null, so nothing is coloured
    /// or wired until a consumer assigns or binds a value.
    /// </summary>
    public static readonly BindableProperty CurrentMonthTextColorProperty = BindableProperty.Create(nameof(CurrentMonthTextColor), typeof(Color), typeof(Calendar), default(Color), BindingMode.TwoWay);

    public static readonly BindableProperty DayHeaderTextColorProperty = BindableProperty.Create(nameof(DayHeaderTextColor), typeof(Color), typeof(Calendar), default(Color), BindingMode.TwoWay);

    public static readonly BindableProperty DateSelectionColorProperty = BindableProperty.Create(nameof(DateSelectionColor), typeof(Color), typeof(Calendar), default(Color), BindingMode.TwoWay);

    public static readonly BindableProperty HeaderTextColorProperty = BindableProperty.Create(nameof(HeaderTextColor), typeof(Color), typeof(Calendar), default(Color), BindingMode.TwoWay);

    /// <summary>
    /// Command run when the header grid is tapped; the constructor's BindTapGesture reads it and
    /// HeaderViewTappedCmdParam from this instance.
    /// </summary>
    public static readonly BindableProperty HeaderViewTappedCmdProperty = BindableProperty.Create(nameof(HeaderViewTappedCmd), typeof(System.Windows.Input.ICommand), typeof(Calendar), null, BindingMode.TwoWay);

    public static readonly BindableProperty HeaderViewTappedCmdParamProperty = BindableProperty.Create(nameof(HeaderViewTappedCmdParam), typeof(object), typeof(Calendar), null, BindingMode.TwoWay);

    public static readonly BindableProperty TodayBorderColorProperty = BindableProperty.Create(nameof(TodayBorderColor), typeof(Color), typeof(Calendar), default(Color), BindingMode.TwoWay);

    public static readonly BindableProperty TodaySelectionBackgroundColorProperty = BindableProperty.Create(nameof(TodaySelectionBackgroundColor), typeof(Color), typeof(Calendar), default(Color), BindingMode.TwoWay);

    public static readonly BindableProperty TodayTextColorProperty = BindableProperty.Create(nameof(TodayTextColor), typeof(Color), typeof(Calendar), default(Color), BindingMode.TwoWay);

    /// <summary>
    /// Read only in the constructor, to choose header height, row height and the chevron's bottom
    /// margin.
    /// </summary>
    private readonly bool _isAndroid;

    public Calendar()
    {
        // Header height and header grid row height both branch on this flag (45 on Android, 35
        // elsewhere), so change them together or the custom header will not fill the header area.
        _isAndroid = Device.RuntimePlatform == "Android";
        
        this
            .Top()
            .Margins(left: 10);

        // Day names are taken once, from the culture current at construction; a later culture
        // change does not relabel the columns.
        CustomDayLabels = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
        EnableDatesInPast = true;
        EnableSwiping = true;
        HeaderHeight = (_isAndroid ? 45f : 35f);
        // Dates before the Unix epoch cannot be reached, even though EnableDatesInPast allows past
        // dates after it.
        MinDate = DateTime.UnixEpoch;
        SelectionMode = SelectionMode.SingleSelection;
        ShowLeadingAndTrailingDays = true;
        
        // The bindings use source: this, so they belong to this MonthViewSettings instance;
        // assigning a new MonthViewSettings later would drop every colour binding below.
        MonthViewSettings = new MonthViewSettings
        {
            CurrentMonthBackgroundColor = Color.Transparent,
            DayCellFontFamily = BaseFonts.DefaultRegular,
            DayHeaderBackgroundColor = Color.Transparent,
            DayHeaderFontFamily = BaseFonts.DefaultRegular,
            DisabledBackgroundColor = Color.Transparent,
            HeaderBackgroundColor = Color.Transparent,
            PreviousMonthBackgroundColor = Color.Transparent,
            PreviousMonthTextColor = Color.Gray
        }.Bind(
            MonthViewSettings.CurrentMonthTextColorProperty,
            nameof(CurrentMonthTextColor),
            source: this)
            .Bind(
                MonthViewSettings.DayHeaderTextColorProperty,
                nameof(DayHeaderTextColor),
                source: this)
            .Bind(
                MonthViewSettings.DateSelectionColorProperty,
                nameof(DateSelectionColor),
                source: this)
            .Bind(
                MonthViewSettings.TodayBorderColorProperty,
                nameof(TodayBorderColor),
                source: this)
            .Bind(
                MonthViewSettings.TodaySelectionBackgroundColorProperty,
                nameof(TodaySelectionBackgroundColor),
                source: this)
            .Bind(
                MonthViewSettings.TodayTextColorProperty,
                nameof(TodayTextColor),
                source: this);

        // Column 0 is Auto-sized for the month title and column 1 takes the remaining width for
        // the chevron, so a long title pushes the glyph right.
        HeaderView = new Grid
        {
            ColumnDefinitions = Columns.Define(Auto, Star),
            RowDefinitions = Rows.Define(_isAndroid ? 45 : 35),
            
            Children =
            {
                new AdaptiveLabel
                {
                    // Overridden by the Font call further down, which sets the bold family at size
                    // 20.
                    FontFamily = BaseFonts.DefaultRegular
                }
                .Bind(
                    Label.TextProperty,
                    nameof(MoveToDate),
                    BindingMode.Default,
                    (DateTime shownDate) => $"{shownDate:MMMM yyyy}",
                    source: this)
                .Bind(
                    Label.TextColorProperty,
                    nameof(HeaderTextColor),
                    source: this)
                .CenterVertical()
                .Font(BaseFonts.DefaultBold, 20)
                .Margins(left: 10),
                
                new AdaptiveLabel
                {
                    FontFamily = BaseFonts.DefaultRegular,
                    Text = "\uF054"
                }
                .Bind(
                    Label.TextColorProperty,
                    nameof(HeaderTextColor),
                    source: this)
                .Column(1)
                .CenterVertical()
                .Font(BaseFonts.FaProSolid, 14)
                .Margins(bottom: _isAndroid ? 5 : 0)
            }
        }.BindTapGesture(nameof(HeaderViewTappedCmd),
            this,
            nameof(HeaderViewTappedCmdParam),
            this);
    }

    /// <summary>
    /// Setters below only run for direct C# assignment; XAML bindings call SetValue themselves and
    /// skip the equality check and the extra OnPropertyChanged.
    /// </summary>
    public Color CurrentMonthTextColor
    {
        get => (Color)GetValue(CurrentMonthTextColorProperty);
        set
        {
            // Color is a struct, so == compares components and re-assigning an equal colour
            // returns early.
            if (CurrentMonthTextColor == value)
                return;
            SetValue(CurrentMonthTextColorProperty, value);
            // CallerMemberName supplies "CurrentMonthTextColor", matching the name the
            // constructor's bindings use.
            OnPropertyChanged();
        }
    }

    public Color DayHeaderTextColor
    {
        get => (Color)GetValue(DayHeaderTextColorProperty);
        set
        {
            if (DayHeaderTextColor == value)
                return;
            SetValue(DayHeaderTextColorProperty, value);
            OnPropertyChanged();
        }
    }

    public Color DateSelectionColor
    {
        get => (Color)GetValue(DateSelectionColorProperty);
        set
        {
            if (DateSelectionColor == value)
                return;
            SetValue(DateSelectionColorProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Drives both header labels, the month title and the chevron, through their TextColor
    /// bindings.
    /// </summary>
    public Color HeaderTextColor
    {
        get => (Color)GetValue(HeaderTextColorProperty);
        set
        {
            if (HeaderTextColor == value)
                return;
            SetValue(HeaderTextColorProperty, value);
            OnPropertyChanged();
        }
    }

    public System.Windows.Input.ICommand HeaderViewTappedCmd
    {
        get => (System.Windows.Input.ICommand)GetValue(HeaderViewTappedCmdProperty);
        set
        {
            // Static object.Equals handles a null current or new command without throwing.
            if (Equals(HeaderViewTappedCmd, value))
                return;
            SetValue(HeaderViewTappedCmdProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Passed as the command parameter on header tap; may stay null.
    /// </summary>
    public object HeaderViewTappedCmdParam
    {
        get => GetValue(HeaderViewTappedCmdParamProperty);
        set
        {
            if (Equals(HeaderViewTappedCmdParam, value))
                return;
            SetValue(HeaderViewTappedCmdParamProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Bound to MonthViewSettings.TodayBorderColor, so it styles the border of today's cell in the
    /// month grid.
    /// </summary>
    public Color TodayBorderColor
    {
        get => (Color)GetValue(TodayBorderColorProperty);
        set
        {
            if (TodayBorderColor == value)
                return;
            SetValue(TodayBorderColorProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Bound to MonthViewSettings.TodaySelectionBackgroundColor, so it paints the background when
    /// today's date is the selected date.
    /// </summary>
    public Color TodaySelectionBackgroundColor
    {
        get => (Color)GetValue(TodaySelectionBackgroundColorProperty);
        set
        {
            if (TodaySelectionBackgroundColor == value)
                return;
            SetValue(TodaySelectionBackgroundColorProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Bound to MonthViewSettings.TodayTextColor; like the other colours, it stays default(Color)
    /// until a consumer sets or binds it.
    /// </summary>
    public Color TodayTextColor
    {
        get => (Color)GetValue(TodayTextColorProperty);
        set
        {
            if (TodayTextColor == value)
                return;
            SetValue(TodayTextColorProperty, value);
            OnPropertyChanged();
        }
    }
}
