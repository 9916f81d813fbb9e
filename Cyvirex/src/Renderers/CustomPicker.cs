/*
 * Adds bindable border settings to Picker for a platform renderer; the class stores values and
 * draws nothing. The error colour and its flag sit beside BorderColor and do not replace it, so a
 * view model can toggle IsBorderErrorVisible without saving and restoring the normal colour.
 */
using Xamarin.Forms;

namespace Cyvirex.Renderers
{
  /// <summary>
  /// Picker with a rounded border; the border turns to BorderErrorColor while IsBorderErrorVisible
  /// is true.
  /// </summary>
  public class CustomPicker : Picker
  {
    /// <summary>
    /// Light grey unless set.
    /// </summary>
    public static readonly BindableProperty BorderColorProperty =
      BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomPicker), Color.LightGray);

    public static readonly BindableProperty BorderErrorColorProperty =
      BindableProperty.Create(nameof(BorderErrorColor), typeof(Color), typeof(CustomPicker), Color.Red);

    /// <summary>
    /// An int, unlike the double CornerRadius, so a fractional width cannot be bound.
    /// </summary>
    public static readonly BindableProperty BorderWidthProperty =
      BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(CustomPicker), 1);

    public static readonly BindableProperty CornerRadiusProperty =
      BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(CustomPicker), 0d);

    /// <summary>
    /// False by default, so BorderErrorColor (red unless set) takes effect only once something sets
    /// this flag to true.
    /// </summary>
    public static readonly BindableProperty IsBorderErrorVisibleProperty =
      BindableProperty.Create(nameof(IsBorderErrorVisible), typeof(bool), typeof(CustomPicker), false);

    public Color BorderColor
    {
      get => (Color)GetValue(BorderColorProperty);
      set => SetValue(BorderColorProperty, value);
    }

    public Color BorderErrorColor
    {
      get => (Color)GetValue(BorderErrorColorProperty);
      set => SetValue(BorderErrorColorProperty, value);
    }

    public int BorderWidth
    {
      get => (int)GetValue(BorderWidthProperty);
      set => SetValue(BorderWidthProperty, value);
    }

    public double CornerRadius
    {
      get => (double)GetValue(CornerRadiusProperty);
      set => SetValue(CornerRadiusProperty, value);
    }

    public bool IsBorderErrorVisible
    {
      get => (bool)GetValue(IsBorderErrorVisibleProperty);
      set => SetValue(IsBorderErrorVisibleProperty, value);
    }
  }
}
