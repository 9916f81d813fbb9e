/*
 * Declares bindable per-corner radius and shadow settings on a Frame subclass; this class only
 * stores the values and reads none of them.
 */
using Xamarin.Forms;

namespace Cyvirex.Renderers
{
  /// <summary>
  /// Frame with a radius per corner and a shadow radius and colour; the Android renderer draws
  /// them.
  /// </summary>
  public class CustomFrame : Frame
  {
    /// <summary>
    /// The new modifier hides Frame's single float CornerRadius behind a CornerRadius struct that
    /// holds four corners. Code typed as CustomFrame sees the per-corner property, while code typed
    /// as Frame still reaches the base one.
    /// </summary>
    public static new readonly BindableProperty CornerRadiusProperty =
      BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(CustomFrame), default(CornerRadius));

    /// <summary>
    /// Color.Default stands for a colour that has not been set.
    /// </summary>
    public static readonly BindableProperty ShadowColorProperty =
      BindableProperty.Create(nameof(ShadowColor), typeof(Color), typeof(CustomFrame), Color.Default);

    /// <summary>
    /// Zero unless set.
    /// </summary>
    public static readonly BindableProperty ShadowRadiusProperty =
      BindableProperty.Create(nameof(ShadowRadius), typeof(float), typeof(CustomFrame), 0f);

    public new CornerRadius CornerRadius
    {
      get => (CornerRadius)GetValue(CornerRadiusProperty);
      set => SetValue(CornerRadiusProperty, value);
    }

    public Color ShadowColor
    {
      get => (Color)GetValue(ShadowColorProperty);
      set => SetValue(ShadowColorProperty, value);
    }

    public float ShadowRadius
    {
      get => (float)GetValue(ShadowRadiusProperty);
      set => SetValue(ShadowRadiusProperty, value);
    }
  }
}
