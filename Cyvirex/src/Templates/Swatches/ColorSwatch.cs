/*
 * Round colour swatch: an ellipse filling the view, bound to the view's own Fill colour and tap
 * command, with an optional ring as border. Fill, TapCommand and TapCommandParam reach the ellipse
 * through bindings set in the constructor, so later changes flow through automatically. HasStroke
 * is different: its change handler writes the stroke straight onto the ellipse.
 */
using System.Windows.Input;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using RawColor = System.Drawing.Color;
using Ellipse = Xamarin.Forms.Shapes.Ellipse;

namespace Cyvirex.Templates.Swatches
{
	public class ColorSwatch : ContentView
	{
		/// <summary>
		/// Held so the HasStroke handler can restyle the same ellipse the bindings target.
		/// </summary>
		readonly Ellipse _ellipse;

		public ColorSwatch()
		{
			// Binding with source: this ties the ellipse to this view's own properties rather than
			// to its BindingContext.
			Content = _ellipse = new Ellipse
			{
				Aspect = Stretch.UniformToFill
			}
			.Bind(Ellipse.FillProperty, nameof(Fill), source: this)
			.BindTapGesture(nameof(TapCommand), commandSource: this, parameterPath: nameof(TapCommandParam), parameterSource: this);
		}

		public ICommand TapCommand
		{
			get => GetValue(TapCommandProperty) as ICommand;
			set
			{
				if (Equals(TapCommand, value))
					return;

				SetValue(TapCommandProperty, value);
				OnPropertyChanged();
			}
		}

		public object TapCommandParam
		{
			get => GetValue(TapCommandParamProperty);
			set
			{
				if (Equals(TapCommandParam, value))
					return;

				SetValue(TapCommandParamProperty, value);
				OnPropertyChanged();
			}
		}

		public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(
			nameof(TapCommand), typeof(ICommand), typeof(ColorSwatch));

		public static readonly BindableProperty TapCommandParamProperty = BindableProperty.Create(
			nameof(TapCommandParam), typeof(object), typeof(ColorSwatch));

		public Color Fill
		{
			get => (Color)GetValue(FillProperty);
			set
			{
				if (Fill == value)
					return;

				SetValue(FillProperty, value);
				OnPropertyChanged();
			}
		}

		public static readonly BindableProperty FillProperty =
			BindableProperty.Create(nameof(Fill), typeof(Color), typeof(ColorSwatch));

		public bool HasStroke
		{
			get => (bool)GetValue(HasStrokeProperty);
			set
			{
				if (HasStroke == value)
					return;

				SetValue(HasStrokeProperty, value);
				OnPropertyChanged();
			}
		}

		public static readonly BindableProperty HasStrokeProperty =
			BindableProperty.Create(nameof(HasStroke), typeof(bool), typeof(ColorSwatch), propertyChanged: HasStrokePropertyChanged);

		/// <summary>
		/// Runs only when HasStroke changes from its false default, so the stroke is touched only
		/// once HasStroke has been set true at least once.
		/// </summary>
		static void HasStrokePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (!(bindable is ColorSwatch cs))
				return;

			var hasStroke = (bool)newValue;

			// Fake a border with a stroked ellipse to exactly match the roundness of the swatch
			cs._ellipse.StrokeThickness = hasStroke ? 2 : 0;
			// False gives thickness 0, so the white brush is never visible; true gives a black
			// ring 2 units wide.
			cs._ellipse.Stroke = new SolidColorBrush(hasStroke ? Color.Black : Color.White);
		}
	}
}
