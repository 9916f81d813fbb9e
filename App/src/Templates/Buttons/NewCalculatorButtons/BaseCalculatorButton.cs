/*
 * Calculator key styled by three properties. Its type picks the background and text colour
 * resources, IsBoxed sets the border width, and IsTappable enables or dims the key. The
 * constructor applies the defaults and each later setter restyles at once. The colours are dynamic
 * resources, so a theme switch repaints existing keys.
 */
using Constants;
using Enums;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Templates.Buttons.NewCalculatorButtons
{
    /// <summary>
    /// Calculator key coloured by the BaseCalcBtn… resources of its CalculatorButtonType. A boxed
    /// key draws its border; an untappable key is disabled and dimmed.
    /// </summary>
    public class BaseCalculatorButton : Button
    {
        private CalculatorButtonType _calculatorButtonType;
        private bool _isBoxed;

        /// <summary>
        /// Defaults to true. The callback fires only on a real change, so a key left tappable keeps
        /// whatever enabled state other code gives it.
        /// </summary>
        public static readonly BindableProperty IsTappableProperty = BindableProperty.Create(nameof(IsTappable), typeof(bool), typeof(BaseCalculatorButton), true, propertyChanged: OnIsTappablePropertyChanged);

        public bool IsTappable
        {
            get => (bool)GetValue(IsTappableProperty);
            set
            {
                if (IsTappable == value)
                    return;

                SetValue(IsTappableProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnIsTappablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (BaseCalculatorButton)bindable;
            button.IsEnabled = (bool)newValue;
            // A disabled key is drawn at 0.3 opacity; a tappable one is fully opaque.
            button.Opacity = (bool)newValue ? 1 : 0.3;
        }

        // Setting a Command enables a button again: an untappable key stays disabled whatever the binding order.
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Setting IsEnabled to false here re-enters this override, but IsEnabled is then false
            // and the check fails, so it stops after one pass.
            if (propertyName == IsEnabledProperty.PropertyName && IsEnabled && !IsTappable)
                IsEnabled = false;
        }

        public CalculatorButtonType CalculatorButtonType
        {
            get => _calculatorButtonType;
            set
            {
                _calculatorButtonType = value;

                switch (value)
                {
                    // Special1 text is plain white rather than a resource, so it stays white in
                    // both themes.
                    case CalculatorButtonType.Special1:
                        this.DynamicResource(BackgroundColorProperty, AppColorResources.BaseCalcBtnSpecialFunc1BgColor);
                        TextColor = Color.White;
                        break;
                    case CalculatorButtonType.Special2:
                        this.DynamicResources((BackgroundColorProperty, AppColorResources.BaseCalcBtnSpecialFunc2BgColor),
                            (TextColorProperty, AppColorResources.BaseCalcBtnSpecialFunc2TxtColor));
                        break;
                    // Normal and Digits share the digit colours.
                    default:
                        this.DynamicResources((BackgroundColorProperty, AppColorResources.BaseCalcBtnDigitBgColor),
                            (TextColorProperty, AppColorResources.BaseCalcBtnDigitTxtColor));
                        break;
                }
            }
        }

        public bool IsBoxed
        {
            get => _isBoxed;
            set
            {
                _isBoxed = value;
                // The border colour is bound once in the constructor; only the width changes here,
                // 1 when boxed and 0 otherwise.
                BorderWidth = value ? 1 : 0;
            }
        }

        public BaseCalculatorButton()
        {
            FontSize = 25;
            this.DynamicResource(BorderColorProperty, AppColorResources.BaseCalcBtnBorderColor);
            // The type field already holds Normal by default, but the setter must run to bind the
            // digit colours.
            CalculatorButtonType = CalculatorButtonType.Normal;
            IsBoxed = true;
        }
    }
}
