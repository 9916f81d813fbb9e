using System;
using Xamarin.Forms;

namespace Cyvirex.Renderers
{
  public class CustomTimePicker : TimePicker
  {
    /// <summary>
    /// Run by the Android renderer when a time is chosen; cancelling the dialog does not run it.
    /// </summary>
    public static readonly BindableProperty OnTimeSelectedProperty =
      BindableProperty.Create(nameof(OnTimeSelected), typeof(Action), typeof(CustomTimePicker), default(Action));

    public Action OnTimeSelected
    {
      get => (Action)GetValue(OnTimeSelectedProperty);
      set => SetValue(OnTimeSelectedProperty, value);
    }
  }
}
