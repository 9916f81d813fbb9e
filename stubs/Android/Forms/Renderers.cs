// Stands in for the renderer side of Xamarin.Forms.Platform.Android: the base renderers the app's
// renderers derive from, each with a stand-in native control that follows its element, and the
// extensions they call. The phone creates a registered renderer for an element it shows and gives
// it the element (IVisualElementRenderer.SetElement).
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using AndroidX.CardView.Widget;
using Stubs;
using AColor = Android.Graphics.Color;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) => (OldElement, NewElement) = (oldElement, newElement);
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        void SetElement(VisualElement element);
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) => self.IsDefault
            ? AColor.Transparent
            : new AColor((byte)(255 * self.R), (byte)(255 * self.G), (byte)(255 * self.B), (byte)(255 * self.A));
    }

    public static class ContextExtensions
    {
        public static float ToPixels(this global::Android.Content.Context self, double dp) => (float)(dp * PhoneHost.Density);
    }

    public class FormsViewGroup : global::Android.Views.ViewGroup
    {
        public FormsViewGroup(global::Android.Content.Context context) : base(context)
        {
        }
    }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        public virtual TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            var oldElement = Element;
            if (oldElement != null) oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            if (element != null) element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        /// <summary>Creates the native control once, then brings it up to date with the new element.</summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null)
            {
                Control = CreateNativeControl();
                AddView(Control);
            }
            UpdateControl();
        }

        /// <summary>
        /// Any property change rewrites the whole control, whereas Xamarin.Forms' renderers update
        /// only what the changed property affects.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control != null) UpdateControl();
        }

        internal abstract TNativeView CreateNativeControl();

        internal abstract void UpdateControl();
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        internal override TextView CreateNativeControl() => new TextView(Context);

        internal override void UpdateControl()
        {
            Control.Text = Element.FormattedText?.ToString() ?? Element.Text;
            Control.TextSize = Context.ToPixels(Element.FontSize);
            Control.Width = Element.Width > 0 ? Context.ToPixels(Element.Width) : 0;
        }
    }

    public class FormsEditText : EditText
    {
        public FormsEditText(global::Android.Content.Context context) : base(context)
        {
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        internal override FormsEditText CreateNativeControl() => new FormsEditText(Context);

        internal override void UpdateControl() => Control.Text = Element.Text;
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        internal override FormsEditText CreateNativeControl() => new FormsEditText(Context);

        internal override void UpdateControl() => Control.Text = Element.Text;
    }

    public class SearchBarRenderer : ViewRenderer<SearchBar, SearchView>
    {
        public SearchBarRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        // What is typed in the search field becomes the element's text.
        internal override SearchView CreateNativeControl()
        {
            var searchView = new SearchView(Context);
            searchView.QueryTextChange += query => ((IElementController)Element).SetValueFromRenderer(SearchBar.TextProperty, query);
            return searchView;
        }

        internal override void UpdateControl() => Control.SetQuery(Element.Text ?? "", false);
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
    {
        public DatePickerRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        internal override EditText CreateNativeControl() => new EditText(Context);

        internal override void UpdateControl() => Control.Text = Element.Date.ToString(Element.Format);

        /// <summary>A tap on the field: the date dialog opens, showing the element's date.</summary>
        internal global::Android.App.DatePickerDialog ShowPickerDialog()
        {
            ((IElementController)Element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            // Android's date dialog counts months from 0, so a date in March passes 2.
            return CreateDatePickerDialog(Element.Date.Year, Element.Date.Month - 1, Element.Date.Day);
        }

        protected virtual global::Android.App.DatePickerDialog CreateDatePickerDialog(int year, int month, int day) =>
            new global::Android.App.DatePickerDialog(Context, (sender, e) =>
            {
                Element.Date = e.Date;
                ((IElementController)Element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            }, year, month, day);
    }

    public class PickerRenderer : ViewRenderer<Picker, EditText>
    {
        public PickerRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        internal override EditText CreateNativeControl() => new EditText(Context);

        internal override void UpdateControl() =>
            Control.Text = Element.SelectedIndex >= 0 && Element.SelectedIndex < Element.Items.Count ? Element.Items[Element.SelectedIndex] : "";
    }

    public class TimePickerRenderer : ViewRenderer<TimePicker, EditText>
    {
        public TimePickerRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        internal override EditText CreateNativeControl() => new EditText(Context);

        internal override void UpdateControl() => Control.Text = DateTime.Today.Add(Element.Time).ToString(Element.Format);

        /// <summary>A tap on the field: the time dialog opens, showing the element's time.</summary>
        internal global::Android.App.TimePickerDialog ShowPickerDialog()
        {
            ((IElementController)Element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            return CreateTimePickerDialog(Element.Time.Hours, Element.Time.Minutes);
        }

        /// <summary>
        /// The dialog is always in 12-hour mode, unlike Xamarin.Forms on Android, which picks
        /// 24-hour mode from the element's format and the device setting; the chosen time is stored
        /// with zero seconds.
        /// </summary>
        protected virtual global::Android.App.TimePickerDialog CreateTimePickerDialog(int hours, int minutes) =>
            new global::Android.App.TimePickerDialog(Context, (sender, e) =>
            {
                Element.Time = new TimeSpan(e.HourOfDay, e.Minute, 0);
                ((IElementController)Element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            }, hours, minutes, false);
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    /// <summary>A frame drawn as a card: its background is a rounded rectangle in the frame's colour, made once and kept.</summary>
    public class FrameRenderer : CardView, IVisualElementRenderer
    {
        readonly GradientDrawable _backgroundDrawable = new GradientDrawable();

        public FrameRenderer(global::Android.Content.Context context) : base(context) => Background = _backgroundDrawable;

        protected CardView Control => this;

        protected Frame Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            var oldElement = Element;
            if (oldElement != null) oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = (Frame)element;
            if (element != null) element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<Frame>(oldElement, Element));
        }

        /// <summary>
        /// Only the background colour and corner radius are applied: the border colour, shadow and
        /// content that Xamarin.Forms' card renderer handles are not followed here.
        /// </summary>
        protected virtual void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            if (e.NewElement == null) return;
            UpdateBackgroundColor();
            UpdateCornerRadius();
        }

        void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName) UpdateBackgroundColor();
            else if (e.PropertyName == Frame.CornerRadiusProperty.PropertyName) UpdateCornerRadius();
        }

        void UpdateBackgroundColor() => _backgroundDrawable.SetColor(Element.BackgroundColor.ToAndroid());

        void UpdateCornerRadius() => _backgroundDrawable.SetCornerRadius(Context.ToPixels(Element.CornerRadius));
    }
}
