/*
 * Builds a one-row input strip of an icon button, a text label and a bordered number entry, and
 * exposes the entry's settings as bindable properties on the grid. The constructor binds each
 * child back to this grid, so setting a grid property updates the inner control. Values flow from
 * the grid's properties into the icon frame, label and NumberEntry, and the entry's text flows
 * back into EntryText. IsEditable is the only property with a change handler; it dims and disables
 * the whole grid.
 */
using Cyvirex.Constants;
using Cyvirex.Templates.Buttons.FrameButtons;
using Cyvirex.Templates.Entries.NumberEntries;
using Cyvirex.Templates.Frames;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Labels;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Markup;
using Cyvirex.Extensions;

namespace Cyvirex.Templates.Grids.SingleEntryGrids
{
    public class SingleEntryGrid : BaseGrid
    {
        #region

        /// <summary>
        /// Each wrapper skips the write when the value is unchanged, then stores it through
        /// SetValue and raises PropertyChanged again under the caller's member name. The same
        /// pattern repeats for every property below.
        /// </summary>
        public int DefaultValueInt
        {
            get => (int)GetValue(DefaultValueIntProperty);
            set
            {
                if (DefaultValueInt == value)
                    return;

                SetValue(DefaultValueIntProperty, value);
                OnPropertyChanged();
            }
        }
        public string EntryId
        {
            get => (string)GetValue(EntryIdProperty);
            set
            {
                if (EntryId == value)
                    return;

                SetValue(EntryIdProperty, value);
                OnPropertyChanged();
            }
        }
        public string EntryName
        {
            get => (string)GetValue(EntryNameProperty);
            set
            {
                if (EntryName == value)
                    return;

                SetValue(EntryNameProperty, value);
                OnPropertyChanged();
            }
        }
        public Keyboard EntryKeyboardType
        {
            get => (Keyboard)GetValue(EntryKeyboardTypeProperty);
            set
            {
                if (Equals(EntryKeyboardType, value))
                    return;

                SetValue(EntryKeyboardTypeProperty, value);
                OnPropertyChanged();
            }
        }
        public int EntryMaxLength
        {
            get => (int)GetValue(EntryMaxLengthProperty);
            set
            {
                if (EntryMaxLength == value)
                    return;

                SetValue(EntryMaxLengthProperty, value);
                OnPropertyChanged();
            }
        }
        public string EntryText
        {
            get => (string)GetValue(EntryTextProperty);
            set
            {
                if (EntryText == value)
                    return;

                SetValue(EntryTextProperty, value);
                OnPropertyChanged();
            }
        }
        public double EntryWidth
        {
            get => (double)GetValue(EntryWidthProperty);
            set
            {
                if (EntryWidth == value)
                    return;

                SetValue(EntryWidthProperty, value);
                OnPropertyChanged();
            }
        }
        public bool IsEditable
        {
            get => (bool)GetValue(IsEditableProperty);
            set
            {
                if (IsEditable == value)
                    return;

                SetValue(IsEditableProperty, value);
                OnPropertyChanged();
            }
        }
        public bool IsValidatable
        {
            get => (bool)GetValue(IsValidatableProperty);
            set
            {
                if (IsValidatable == value)
                    return;

                SetValue(IsValidatableProperty, value);
                OnPropertyChanged();
            }
        }
        public int MaxVal
        {
            get => (int)GetValue(MaxValProperty);
            set
            {
                if (MaxVal == value)
                    return;

                SetValue(MaxValProperty, value);
                OnPropertyChanged();
            }
        }
        public int MinVal
        {
            get => (int)GetValue(MinValProperty);
            set
            {
                if (MinVal == value)
                    return;

                SetValue(MinValProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion

        #region

        /// <summary>
        /// The binding modes below are only defaults for bindings that target the grid's
        /// properties; a caller's binding can set its own mode.
        /// </summary>
        public static readonly BindableProperty DefaultValueIntProperty = BindableProperty.Create("DefaultValueInt", typeof(int), typeof(SingleEntryGrid), default(int), BindingMode.OneWay);
        public static readonly BindableProperty EntryIdProperty = BindableProperty.Create("EntryId", typeof(string), typeof(SingleEntryGrid), null, BindingMode.OneWay);
        public static readonly BindableProperty EntryNameProperty = BindableProperty.Create("EntryName", typeof(string), typeof(SingleEntryGrid), null, BindingMode.OneWay);
        /// <summary>
        /// Numeric by default, matching the keyboard set in the constructor's initializer; the
        /// binding to this property replaces that initializer value.
        /// </summary>
        public static readonly BindableProperty EntryKeyboardTypeProperty = BindableProperty.Create("EntryKeyboardType", typeof(Keyboard), typeof(SingleEntryGrid), Keyboard.Numeric, BindingMode.OneWay);
        /// <summary>
        /// Defaults of 6 characters and 150 units reach the entry through its MaxLength and
        /// WidthRequest bindings.
        /// </summary>
        public static readonly BindableProperty EntryMaxLengthProperty = BindableProperty.Create("EntryMaxLength", typeof(int), typeof(SingleEntryGrid), 6, BindingMode.OneWay);
        /// <summary>
        /// OneWay only governs bindings into EntryText. The inner Entry.Text binding uses Entry's
        /// own TwoWay default, so typed text is written back into EntryText without passing through
        /// the setter above.
        /// </summary>
        public static readonly BindableProperty EntryTextProperty = BindableProperty.Create("EntryText", typeof(string), typeof(SingleEntryGrid), null, BindingMode.OneWay);
        public static readonly BindableProperty EntryWidthProperty = BindableProperty.Create("EntryWidth", typeof(double), typeof(SingleEntryGrid), 150.0, BindingMode.OneWay);
        /// <summary>
        /// Default true, and the handler runs only on an actual change. A new grid therefore keeps
        /// its normal opacity and enabled state until IsEditable is first set to false.
        /// </summary>
        public static readonly BindableProperty IsEditableProperty = BindableProperty.Create("IsEditable", typeof(bool), typeof(SingleEntryGrid), true, BindingMode.TwoWay, propertyChanged: IsEditablePropertyChanged);
        public static readonly BindableProperty IsValidatableProperty = BindableProperty.Create("IsValidatable", typeof(bool), typeof(SingleEntryGrid), null, BindingMode.TwoWay);
        /// <summary>
        /// The -1 defaults are passed to the NumberEntry's MinVal and MaxVal unchanged; any meaning
        /// they carry is decided there.
        /// </summary>
        public static readonly BindableProperty MaxValProperty = BindableProperty.Create("MaxVal", typeof(int), typeof(SingleEntryGrid), -1, BindingMode.OneWay);
        public static readonly BindableProperty MinValProperty = BindableProperty.Create("MinVal", typeof(int), typeof(SingleEntryGrid), -1, BindingMode.OneWay);

        /// <summary>
        /// Toggles both opacity and IsEnabled, so a non-editable grid looks dimmed and ignores
        /// input. For example, false gives Opacity 0.5 and IsEnabled false, and true restores 1 and
        /// true.
        /// </summary>
        private static void IsEditablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The direct cast throws if a different BindableObject type is passed; a null bindable
            // casts to null and is caught by the check below.
            var grid = (SingleEntryGrid)bindable;

            if (grid == null || newValue == null)
                return;

            if ((bool)newValue)
            {
                grid.Opacity = 1;
                grid.IsEnabled = true;
            }
            else
            {
                grid.Opacity = 0.5;
                grid.IsEnabled = false;
            }
        }

        #endregion

        public SingleEntryGrid()
        {
            // Auto columns size to the icon and the entry frame, and the Star column gives the
            // label the rest of the row.
            this.ColumnDefinitions = Columns.Define(
                Auto,
                Star,
                Auto);

            // Icon text and icon background are bound by name to IconText and IconBackgroundColor
            // on this grid, with this grid as the source.
            var iconFontFrame = new IconFontFrame{ FontFamily = BaseFonts.FaProRegular, FrameButtonTextColor = Color.White }
                .Bind(FrameButton.FrameButtonTextProperty, nameof(IconText), source: this)
                .Bind(BackgroundColorProperty, nameof(IconBackgroundColor), source: this);

            var label = new TextLabel()
                .Bind(Label.TextProperty, nameof(LabelText), source: this);

            // All settings except the fixed alignment, transparent background and initial keyboard
            // come from bindings to this grid, so changes made after construction still reach the
            // entry.
            var numEntry = new NumberEntry(){BackgroundColor = Color.Transparent, HorizontalTextAlignment = TextAlignment.End, VerticalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric}
                .Bind(Entry.TextProperty, nameof(EntryText), source: this)
                .Bind(NumberEntry.EntryIdProperty, nameof(EntryId), source: this)
                .Bind(NumberEntry.EntryNameProperty, nameof(EntryName), source: this)
                .Bind(NumberEntry.IsValidatableProperty, nameof(IsValidatable), source: this)
                .Bind(InputView.KeyboardProperty, nameof(EntryKeyboardType), source: this)
                .Bind(InputView.MaxLengthProperty, nameof(EntryMaxLength), source: this)
                .Bind(NumberEntry.MinValProperty, nameof(MinVal), source: this)
                .Bind(NumberEntry.MaxValProperty, nameof(MaxVal), source: this)
                .Bind(VisualElement.WidthRequestProperty, nameof(EntryWidth), source: this);

            // The frame gives the entry its border and spacing: 5 units above and below, 10 units
            // of inner padding left and right. Corner radius and colours use dynamic resource
            // keys, so a change to those resources restyles the frame at runtime.
            var entryFrame = new Frame
            {
                Content = numEntry,
                HasShadow = false,
                Margin = new Thickness(0, 5),
                Padding = new Thickness(10, 0)
            }.DynamicResources(
                    (Frame.CornerRadiusProperty, BaseLayouts.EntryFrameCornerRadius),
                    (BackgroundColorProperty, BaseColorResources.EntryFrameBackgroundColor),
                    (Frame.BorderColorProperty, BaseColorResources.EntryFrameBorderColor));
            
            // Children are added in the order icon, label, entry frame; the varying second
            // argument 0, 1, 2 matches the three column definitions above.
            this.AddChild(iconFontFrame, 0, 0, 1, 1);
            this.AddChild(label, 0, 1, 1, 1);
            this.AddChild(entryFrame, 0, 2, 1, 1);
        }
    }
}
