/*
 * Entry subclass with bindable border settings for a platform renderer. It has the same five
 * border properties and defaults as CustomPicker, plus a switch for curved corners. Values are
 * only stored here; nothing in this class reads them.
 */
using Xamarin.Forms;

namespace Cyvirex.Renderers
{
  /// <summary>
  /// Entry whose border can be rounded (IsCurvedCornersEnabled) and turns to BorderErrorColor
  /// while IsBorderErrorVisible is true.
  /// </summary>
  public class RoundedEntry : Entry
  {
    /// <summary>
    /// Light grey unless set. BorderErrorColor, red unless set, is kept separately for the error
    /// state, so switching IsBorderErrorVisible on and off never overwrites this value.
    /// </summary>
    public static readonly BindableProperty BorderColorProperty =
      BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(RoundedEntry), Color.LightGray);

    public static readonly BindableProperty BorderErrorColorProperty =
      BindableProperty.Create(nameof(BorderErrorColor), typeof(Color), typeof(RoundedEntry), Color.Red);

    /// <summary>
    /// Defaults to 1 and is an int, so fractional widths cannot be bound, unlike the double
    /// CornerRadius.
    /// </summary>
    public static readonly BindableProperty BorderWidthProperty =
      BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(RoundedEntry), 1);

    /// <summary>
    /// Keeps its value whatever IsCurvedCornersEnabled holds. Both default to off (0 and false), so
    /// a plain RoundedEntry has no rounding configured until both are set.
    /// </summary>
    public static readonly BindableProperty CornerRadiusProperty =
      BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(RoundedEntry), 0d);

    public static readonly BindableProperty IsBorderErrorVisibleProperty =
      BindableProperty.Create(nameof(IsBorderErrorVisible), typeof(bool), typeof(RoundedEntry), false);

    /// <summary>
    /// Separate from CornerRadius: setting a radius alone leaves this flag false.
    /// </summary>
    public static readonly BindableProperty IsCurvedCornersEnabledProperty =
      BindableProperty.Create(nameof(IsCurvedCornersEnabled), typeof(bool), typeof(RoundedEntry), false);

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

    public bool IsCurvedCornersEnabled
    {
      get => (bool)GetValue(IsCurvedCornersEnabledProperty);
      set => SetValue(IsCurvedCornersEnabledProperty, value);
    }
  }
}
