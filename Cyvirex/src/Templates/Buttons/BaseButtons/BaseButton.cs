/*
 * A Xamarin.Forms button whose border, background and text colours follow a string State, with
 * every themed value attached as a dynamic resource so that it tracks resource changes. Changes to
 * State, re-enabling, and taps all route through ConfigureColors, which maps "D" or null, "C" and
 * "E" to three colour sets and throws on any other value. A tap shows the "C" colours for 50 ms
 * and then restores the colours of the current State. IsDisabled switches IsEnabled and the text
 * colour, and DynamicButtonWidth only acts when it is set to false.
 */
using System;
using System.Threading.Tasks;
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;



namespace Cyvirex.Templates.Buttons.BaseButtons
{
    public class BaseButton : Button
    {
        /// <summary>
        /// The default is true, and the callback only acts on false by attaching the shared width
        /// resource to WidthRequest; setting it back to true leaves that width resource attached.
        /// </summary>
        public static readonly BindableProperty DynamicButtonWidthProperty
        = BindableProperty.Create(nameof(DynamicButtonWidth), typeof(bool), typeof(BaseButton), true, BindingMode.OneWay, propertyChanged: DynamicButtonWidthPropertyChanged);
        public bool DynamicButtonWidth
        {
            get => (bool)GetValue(DynamicButtonWidthProperty);
            set
            {
                // Returning early on an equal value skips SetValue and the extra OnPropertyChanged
                // notification.
                if (DynamicButtonWidth == value)
                    return;
                SetValue(DynamicButtonWidthProperty, value);
                OnPropertyChanged(nameof(DynamicButtonWidth));
            }
        }
        static void DynamicButtonWidthPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not BaseButton source) return;
            if ((bool)newValue) return;

            source.DynamicResource(WidthRequestProperty, BaseLayouts.BaseButtonWidthRequest);
        }




        /// <summary>
        /// The default is false, so a new button starts enabled and this callback does not run at
        /// construction.
        /// </summary>
        public static BindableProperty IsDisabledProperty = BindableProperty.Create(nameof(IsDisabled),
            typeof(bool), typeof(BaseButton), default(bool), BindingMode.OneWay, propertyChanged: IsDisabledPropertyChanged);
        public bool IsDisabled
        {
            get => (bool)GetValue(IsDisabledProperty);
            set
            {
                if (IsDisabled == value)
                    return;
                SetValue(IsDisabledProperty, value);
                OnPropertyChanged(nameof(IsDisabled));
            }
        }
        /// <summary>
        /// Disabling changes only IsEnabled and the text colour; border and background stay as the
        /// current State set them. Enabling again restores the current State's colours.
        /// </summary>
        static void IsDisabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not BaseButton source) return;
            if ((bool)newValue)
            {
                source.IsEnabled = false;
                source.SetDynamicResource(TextColorProperty, BaseColorResources.ButtonDisabledTextColor);
            }
            else
            {
                source.IsEnabled = true;
                // Re-enabling reapplies the State colours because disabling replaced the text
                // colour.
                ConfigureColors(source, source.State);
            }
        }



        /// <summary>
        /// The callback does not fire for the default "D", so the initial colours come from the
        /// constructor's resources, which are the same three keys that ApplyDefaultColors sets.
        /// </summary>
        public static readonly BindableProperty StateProperty = BindableProperty.Create(nameof(State), typeof(string), typeof(BaseButton), "D", BindingMode.OneWay,
            propertyChanged: StatePropertyChanged);


        public string State
        {
            get => (string)GetValue(StateProperty);
            set
            {
                // string.Equals also compares null correctly, so assigning null twice does nothing
                // the second time.
                if (string.Equals(State, value))
                    return;

                SetValue(StateProperty, value);
                OnPropertyChanged(nameof(State));
            }
        }
        static void StatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not BaseButton source) return;
            ConfigureColors(source, (string)newValue);
        }

        /// <summary>
        /// commandPath is a binding path, not a command object. Chaining to this() applies the theme
        /// resources and the tap handler first.
        /// </summary>
        public BaseButton(string text, string commandPath) : this()
        {

            // The binding resolves against the BindingContext, so the command only appears once a
            // context supplying that path is set.
            this.Bind(CommandProperty, commandPath);
            Text = text;

        }

        public BaseButton()
        {

            // The border width is fixed rather than themed; only the border colour comes from a
            // resource.
            BorderWidth = 0.5;

            VerticalOptions = LayoutOptions.Center;


            // Each instance subscribes exactly once, here, so every tap runs ChangeTheColours.
            this.Invoke(x => x.Clicked += ChangeTheColours).
            DynamicResources(
                (BackgroundColorProperty, BaseColorResources.BaseButtonBackgroundColor),
                     (BorderColorProperty, BaseColorResources.BaseButtonBorderColor),
                     (CornerRadiusProperty, BaseLayouts.BaseButtonCornerRadius),
                     (FontFamilyProperty, BaseFonts.DefaultRegular),
                     (FontSizeProperty, BaseLayouts.BaseButtonFontSize),

                     (HeightRequestProperty, BaseLayouts.BaseButtonHeightRequest),
                     (PaddingProperty, BaseLayouts.BaseButtonPadding),
                     (TextColorProperty, BaseColorResources.BaseButtonTextColor));

        }

        async void ChangeTheColours(object sender, EventArgs e)
        {
            // Buttons with empty or whitespace text skip the tap flash entirely.
            if (string.IsNullOrWhiteSpace(Text)) return;
            // For example, with State "E" a tap applies the "C" colours and then the "E" colours
            // 50 ms later. If State changes during the delay, the newer value is what gets
            // restored.
            ConfigureColors((BaseButton)sender, "C");
            await Task.Delay(50);
            ConfigureColors((BaseButton)sender, State);
        }



        /// <summary>
        /// Each helper returns "" only so that the switch expression has a value to discard. A null
        /// state counts as "D", while an unknown one such as "X" throws "Unhandled value: X".
        /// </summary>
        static void ConfigureColors(BaseButton control, string state)
        {
            _ = state switch
            {
                "D" or null =>
              ApplyDefaultColors(control),
                "C" =>
                    ApplyTappedColors(control),
                "E" =>
                    ApplyEnabledColors(control),
                _ => throw new Exception("Unhandled value: " + state),
            };

            static string ApplyDefaultColors(BaseButton control)
            {

                control.DynamicResources(
                    (BorderColorProperty, BaseColorResources.BaseButtonBorderColor),
                    (BackgroundColorProperty, BaseColorResources.BaseButtonBackgroundColor),
                    (TextColorProperty, control.IsDisabled ? BaseColorResources.ButtonDisabledTextColor : BaseColorResources.BaseButtonTextColor));
                return "";
            }
            static string ApplyTappedColors(BaseButton control)
            {
                control.DynamicResources(
                    (BorderColorProperty, BaseColorResources.ButtonTappedBorderColor),
                    (BackgroundColorProperty, BaseColorResources.ButtonTappedBackgroundColor),
                    (TextColorProperty, BaseColorResources.ButtonTappedTextColor));
                return "";

            }
            static string ApplyEnabledColors(BaseButton control)
            {

                control.DynamicResources(
                    (BorderColorProperty, BaseColorResources.ButtonEnabledBorderColor),
                    (BackgroundColorProperty, BaseColorResources.ButtonEnabledBackgroundColor),
                    (TextColorProperty, BaseColorResources.ButtonEnabledTextColor));
                return "";
            }
        }
    }




}
