// Stands in for Xamarin.CommunityToolkit.Markup: the fluent C# markup extensions the app calls,
// plus the call forms it writes that the toolkit lacks (BindTapGesture with source:/path:, a
// four-value Padding, a fluent Add on a layout).
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.CommunityToolkit.Markup
{
    public static class BindableObjectExtensions
    {
        const string bindingContextPath = Binding.SelfPath;

        public static TBindable Bind<TBindable>(this TBindable bindable, BindableProperty targetProperty, string path = bindingContextPath, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null, string stringFormat = null, object source = null, object targetNullValue = null, object fallbackValue = null) where TBindable : BindableObject
        {
            bindable.SetBinding(targetProperty, new Binding(path, mode, converter, converterParameter, stringFormat, source) { TargetNullValue = targetNullValue, FallbackValue = fallbackValue });
            return bindable;
        }

        public static TBindable Bind<TBindable, TSource, TDest>(this TBindable bindable, BindableProperty targetProperty, string path = bindingContextPath, BindingMode mode = BindingMode.Default, Func<TSource, TDest> convert = null, Func<TDest, TSource> convertBack = null, string stringFormat = null, object source = null, TDest targetNullValue = default, TDest fallbackValue = default) where TBindable : BindableObject
        {
            var binding = new Binding(path, mode, new FuncConverter<TSource, TDest>(convert, convertBack), null, stringFormat, source);
            if (!Equals(targetNullValue, default(TDest))) binding.TargetNullValue = targetNullValue;
            if (!Equals(fallbackValue, default(TDest))) binding.FallbackValue = fallbackValue;
            bindable.SetBinding(targetProperty, binding);
            return bindable;
        }

        /// <summary>Binds the default property of the bindable's type.</summary>
        public static TBindable Bind<TBindable>(this TBindable bindable, string path = bindingContextPath, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null, string stringFormat = null, object source = null, object targetNullValue = null, object fallbackValue = null) where TBindable : BindableObject
            => bindable.Bind(DefaultBindableProperties.GetFor(bindable), path, mode, converter, converterParameter, stringFormat, source, targetNullValue, fallbackValue);

        public static TBindable BindCommand<TBindable>(this TBindable bindable, string path = bindingContextPath, object source = null, string parameterPath = bindingContextPath, object parameterSource = null) where TBindable : BindableObject
        {
            var (commandProperty, parameterProperty) = DefaultBindableProperties.GetCommandFor(bindable);
            bindable.SetBinding(commandProperty, new Binding(path, source: source));
            if (parameterPath != null)
                bindable.SetBinding(parameterProperty, new Binding(parameterPath, source: parameterSource));
            return bindable;
        }

        public static TBindable Assign<TBindable, TVariable>(this TBindable bindable, out TVariable variable) where TBindable : BindableObject, TVariable
        {
            variable = bindable;
            return bindable;
        }

        public static TBindable Invoke<TBindable>(this TBindable bindable, Action<TBindable> action) where TBindable : BindableObject
        {
            action?.Invoke(bindable);
            return bindable;
        }
    }

    /// <summary>The property a Bind or BindCommand without a target property binds.</summary>
    static class DefaultBindableProperties
    {
        /// <summary>
        /// Only Label and TapGestureRecognizer have a default property here, so calling a Bind
        /// without a target property on any other type, such as an Entry, throws ArgumentException.
        /// The toolkit's table covers many more controls.
        /// </summary>
        public static BindableProperty GetFor(BindableObject bindable) => bindable switch
        {
            TapGestureRecognizer => TapGestureRecognizer.CommandProperty,
            Label => Label.TextProperty,
            _ => throw new ArgumentException($"No default bindable property is registered for {bindable.GetType()}")
        };

        /// <summary>
        /// Only Button and TapGestureRecognizer are known here, so BindCommand on any other type
        /// throws ArgumentException, even when that type has a Command property. The toolkit's
        /// table also covers other controls that carry commands, such as ImageButton.
        /// </summary>
        public static (BindableProperty, BindableProperty) GetCommandFor(BindableObject bindable) => bindable switch
        {
            Button => (Button.CommandProperty, Button.CommandParameterProperty),
            TapGestureRecognizer => (TapGestureRecognizer.CommandProperty, TapGestureRecognizer.CommandParameterProperty),
            _ => throw new ArgumentException($"No command property is registered for {bindable.GetType()}")
        };
    }

    /// <summary>The converter behind the typed inline-converter Bind.</summary>
    public class FuncConverter<TSource, TDest> : IValueConverter
    {
        readonly Func<TSource, TDest> _convert;
        readonly Func<TDest, TSource> _convertBack;

        public FuncConverter(Func<TSource, TDest> convert = null, Func<TDest, TSource> convertBack = null)
        {
            _convert = convert;
            _convertBack = convertBack;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_convert == null) throw new NotSupportedException();
            return _convert(value == null ? default : (TSource)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_convertBack == null) throw new NotSupportedException();
            return _convertBack(value == null ? default : (TDest)value);
        }
    }

    public static class ElementExtensions
    {
        public static TElement DynamicResource<TElement>(this TElement element, BindableProperty property, string key) where TElement : Element
        {
            element.SetDynamicResource(property, key);
            return element;
        }

        public static TElement DynamicResources<TElement>(this TElement element, params (BindableProperty property, string key)[] resources) where TElement : Element
        {
            foreach (var (property, key) in resources)
                element.SetDynamicResource(property, key);
            return element;
        }

        public static TPaddingElement Padding<TPaddingElement>(this TPaddingElement paddingElement, Thickness padding) where TPaddingElement : Element, IPaddingElement
        {
            paddingElement.SetValue(Layout.PaddingProperty, padding);
            return paddingElement;
        }

        public static TPaddingElement Padding<TPaddingElement>(this TPaddingElement paddingElement, double horizontalSize, double verticalSize) where TPaddingElement : Element, IPaddingElement
            => paddingElement.Padding(new Thickness(horizontalSize, verticalSize));

        public static TPaddingElement Padding<TPaddingElement>(this TPaddingElement paddingElement, double left, double top, double right, double bottom) where TPaddingElement : Element, IPaddingElement
            => paddingElement.Padding(new Thickness(left, top, right, bottom));

        public static TPaddingElement Paddings<TPaddingElement>(this TPaddingElement paddingElement, double left = 0, double top = 0, double right = 0, double bottom = 0) where TPaddingElement : Element, IPaddingElement
            => paddingElement.Padding(new Thickness(left, top, right, bottom));

        public static TFontElement FontSize<TFontElement>(this TFontElement fontElement, double size) where TFontElement : Element, IFontElement
        {
            fontElement.SetValue(Label.FontSizeProperty, size);
            return fontElement;
        }

        public static TFontElement Font<TFontElement>(this TFontElement fontElement, string family = null, double? size = null, bool? bold = null, bool? italic = null) where TFontElement : Element, IFontElement
        {
            if (family != null) fontElement.SetValue(Label.FontFamilyProperty, family);
            if (size.HasValue) fontElement.SetValue(Label.FontSizeProperty, size.Value);
            if (bold.HasValue || italic.HasValue)
            {
                var attributes = FontAttributes.None;
                if (bold == true) attributes |= FontAttributes.Bold;
                if (italic == true) attributes |= FontAttributes.Italic;
                fontElement.SetValue(Label.FontAttributesProperty, attributes);
            }
            return fontElement;
        }
    }

    public static class ElementGesturesExtensions
    {
        public static TGestureElement TapGesture<TGestureElement>(this TGestureElement gestureElement, Action<TapGestureRecognizer> init) where TGestureElement : Element, IGestureRecognizers
        {
            var recognizer = new TapGestureRecognizer();
            init?.Invoke(recognizer);
            gestureElement.GestureRecognizers.Add(recognizer);
            return gestureElement;
        }

        public static TGestureElement BindTapGesture<TGestureElement>(this TGestureElement gestureElement, string commandPath = Binding.SelfPath, object commandSource = null, string parameterPath = null, object parameterSource = null) where TGestureElement : Element, IGestureRecognizers
            => gestureElement.TapGesture(recognizer =>
            {
                recognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: commandSource));
                if (parameterPath != null)
                    recognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(parameterPath, source: parameterSource));
            });

        // The two forms below are the app's own spellings of the call above.
        public static TGestureElement BindTapGesture<TGestureElement>(this TGestureElement gestureElement, string path, object source) where TGestureElement : Element, IGestureRecognizers
            => gestureElement.BindTapGesture(path, source, null, null);

        public static TGestureElement BindTapGesture<TGestureElement>(this TGestureElement gestureElement, string path, string commandParameterPath, object source, object commandParameterSource) where TGestureElement : Element, IGestureRecognizers
            => gestureElement.BindTapGesture(path, source, commandParameterPath, commandParameterSource);
    }

    /// <summary>
    /// The toolkit's layout helpers also include FillHorizontal, StartExpand, EndExpand,
    /// BottomExpand and FillExpand. This stub lacks them, so a call to one of them does not compile
    /// here.
    /// </summary>
    public static class ViewExtensions
    {
        static TView H<TView>(TView view, LayoutOptions options) where TView : View { view.HorizontalOptions = options; return view; }
        static TView V<TView>(TView view, LayoutOptions options) where TView : View { view.VerticalOptions = options; return view; }

        public static TView Start<TView>(this TView view) where TView : View => H(view, LayoutOptions.Start);
        public static TView End<TView>(this TView view) where TView : View => H(view, LayoutOptions.End);
        public static TView CenterHorizontal<TView>(this TView view) where TView : View => H(view, LayoutOptions.Center);
        public static TView CenterExpandHorizontal<TView>(this TView view) where TView : View => H(view, LayoutOptions.CenterAndExpand);
        public static TView FillExpandHorizontal<TView>(this TView view) where TView : View => H(view, LayoutOptions.FillAndExpand);
        public static TView Top<TView>(this TView view) where TView : View => V(view, LayoutOptions.Start);
        public static TView Bottom<TView>(this TView view) where TView : View => V(view, LayoutOptions.End);
        public static TView CenterVertical<TView>(this TView view) where TView : View => V(view, LayoutOptions.Center);
        public static TView FillVertical<TView>(this TView view) where TView : View => V(view, LayoutOptions.Fill);
        public static TView TopExpand<TView>(this TView view) where TView : View => V(view, LayoutOptions.StartAndExpand);
        public static TView CenterExpandVertical<TView>(this TView view) where TView : View => V(view, LayoutOptions.CenterAndExpand);
        public static TView FillExpandVertical<TView>(this TView view) where TView : View => V(view, LayoutOptions.FillAndExpand);
        public static TView Center<TView>(this TView view) where TView : View => V(H(view, LayoutOptions.Center), LayoutOptions.Center);
        public static TView Fill<TView>(this TView view) where TView : View => V(H(view, LayoutOptions.Fill), LayoutOptions.Fill);
        public static TView CenterExpand<TView>(this TView view) where TView : View => V(H(view, LayoutOptions.CenterAndExpand), LayoutOptions.CenterAndExpand);

        public static TView Margin<TView>(this TView view, Thickness margin) where TView : View { view.Margin = margin; return view; }
        public static TView Margin<TView>(this TView view, double horizontal, double vertical) where TView : View => view.Margin(new Thickness(horizontal, vertical));
        public static TView Margins<TView>(this TView view, double left = 0, double top = 0, double right = 0, double bottom = 0) where TView : View => view.Margin(new Thickness(left, top, right, bottom));

        /// <summary>The app's fluent form of Children.Add.</summary>
        public static TLayout Add<TLayout>(this TLayout layout, View view) where TLayout : Layout<View>
        {
            layout.Children.Add(view);
            return layout;
        }
    }

    /// <summary>
    /// The toolkit's label helpers also set the other text alignments, for example TextStart,
    /// TextEnd, TextTop, TextBottom and TextCenter. This stub has only the vertical-centre one.
    /// </summary>
    public static class LabelExtensions
    {
        public static TLabel TextCenterVertical<TLabel>(this TLabel label) where TLabel : Label { label.VerticalTextAlignment = TextAlignment.Center; return label; }
    }

    public static class ViewInGridExtensions
    {
        public static TBindable Row<TBindable>(this TBindable view, int row) where TBindable : BindableObject { view.SetValue(Grid.RowProperty, row); return view; }
        public static TBindable Column<TBindable>(this TBindable view, int column) where TBindable : BindableObject { view.SetValue(Grid.ColumnProperty, column); return view; }
        public static TBindable RowSpan<TBindable>(this TBindable view, int span) where TBindable : BindableObject { view.SetValue(Grid.RowSpanProperty, span); return view; }
        public static TBindable ColumnSpan<TBindable>(this TBindable view, int span) where TBindable : BindableObject { view.SetValue(Grid.ColumnSpanProperty, span); return view; }
    }

    public static class ViewInFlexLayoutExtensions
    {
        public static TView AlignSelf<TView>(this TView view, FlexAlignSelf value) where TView : View { FlexLayout.SetAlignSelf(view, value); return view; }
        public static TView Basis<TView>(this TView view, FlexBasis value) where TView : View { FlexLayout.SetBasis(view, value); return view; }
    }

    public static class VisualElementExtensions
    {
        public static TElement Height<TElement>(this TElement element, double request) where TElement : VisualElement { element.HeightRequest = request; return element; }
        public static TElement Width<TElement>(this TElement element, double request) where TElement : VisualElement { element.WidthRequest = request; return element; }
        public static TElement Size<TElement>(this TElement element, double sizeRequest) where TElement : VisualElement { element.WidthRequest = sizeRequest; element.HeightRequest = sizeRequest; return element; }
    }

    public static class GridRowsColumns
    {
        public static GridLength Auto => GridLength.Auto;
        public static GridLength Star => GridLength.Star;
        public static GridLength Stars(double value) => new GridLength(value, GridUnitType.Star);

        public static class Columns
        {
            /// <summary>
            /// The toolkit's Define also takes enum-named widths and heights. This stub accepts
            /// only a plain list of GridLength values, and the same holds for Rows.Define below.
            /// </summary>
            public static ColumnDefinitionCollection Define(params GridLength[] widths)
            {
                var columns = new ColumnDefinitionCollection();
                foreach (var width in widths) columns.Add(new ColumnDefinition { Width = width });
                return columns;
            }
        }

        public static class Rows
        {
            public static RowDefinitionCollection Define(params GridLength[] heights)
            {
                var rows = new RowDefinitionCollection();
                foreach (var height in heights) rows.Add(new RowDefinition { Height = height });
                return rows;
            }
        }
    }
}
