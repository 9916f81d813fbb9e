/*
 * Three popup buttons built on FrameButton. PopupButton links its font size and text colour to app
 * resources. The Cancel and OK buttons set their caption, then point the text colour at their own
 * resource key; because the base constructor runs first, their key replaces the base one.
 * PopupOKButton adds IsTappable, which enables or dims the button.
 */
using Cyvirex.Constants;
using Cyvirex.Templates.Buttons.FrameButtons;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Buttons.PopupButtons
{
    /// <summary>
    /// Text button of a popup's bottom row.
    /// </summary>
    public class PopupButton : FrameButton
    {
        public PopupButton()
        {
            // Dynamic resources follow later changes to these keys, for example ones written by
            // ResourceSetter.Helper.SetResources.
            this.DynamicResources(
                (FrameButtonFontSizeProperty, BaseFonts.PopupButtonFontSize),
                (FrameButtonTextColorProperty, BaseColorResources.PopupTextColor));
        }
    }

    public class PopupCancelButton : PopupButton
    {
        public PopupCancelButton()
        {
            // Set as a local value, so a later assignment or binding replaces the caption.
            FrameButtonText = "Cancel";
            this.DynamicResource(FrameButtonTextColorProperty, BaseColorResources.PopupCancelColor);
        }
    }

    public class PopupOKButton : PopupButton
    {
        /// <summary>
        /// While false the button is greyed out and takes no taps.
        /// </summary>
        public static readonly BindableProperty IsTappableProperty = BindableProperty.Create(
            nameof(IsTappable), typeof(bool), typeof(PopupOKButton), true, propertyChanged: IsTappablePropertyChanged);

        public PopupOKButton()
        {
            FrameButtonText = "OK";
            this.DynamicResource(FrameButtonTextColorProperty, BaseColorResources.PopupOkColor);
        }

        public bool IsTappable
        {
            get => (bool)GetValue(IsTappableProperty);
            set
            {
                if (IsTappable == value) return;
                SetValue(IsTappableProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Runs only when the value really changes. False sets IsEnabled to false and opacity to
        /// 0.5; true restores IsEnabled and opacity 1. The default true fires no callback, so a new
        /// button keeps Frame's own enabled state and full opacity.
        /// </summary>
        private static void IsTappablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not PopupOKButton button) return;
            button.IsEnabled = (bool)newValue;
            button.Opacity = (bool)newValue ? 1 : 0.5;
        }
    }
}
