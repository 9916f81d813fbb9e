/*
 * Date picker that carries OnDateSelected, a bindable Action that defaults to null and can be
 * bound one way from a view model.
 */
using System;

using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Renderers
{
  public class CustomDatePicker : DatePicker
  {
    #region Commands

    public static readonly BindableProperty OnDateSelectedProperty =
     BindableProperty.Create(
       propertyName: "OnDateSelected",
       returnType: typeof(Action),
       declaringType: typeof(CustomDatePicker),
       defaultValue: default(Action),
       defaultBindingMode: BindingMode.OneWay);

    public Action OnDateSelected
    {
      get => (Action)GetValue(OnDateSelectedProperty);
      set
      {
        // Assigning the same delegate returns early, so neither SetValue nor PropertyChanged runs.
        if (Equals(OnDateSelected, value))
          return;

        SetValue(OnDateSelectedProperty, value);
        OnPropertyChanged();
      }
    }

    #endregion
  }
}
