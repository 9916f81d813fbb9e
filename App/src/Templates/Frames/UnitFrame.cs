/*
 * Frame holding one label that shows the Unit text in the themed unit colour; the frame is
 * transparent and shadowless, so only the text is seen.
 */
using Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Templates.Frames
{
    /// <summary>
    /// Borderless frame showing a unit; the page adds the tap that changes it.
    /// </summary>
    public class UnitFrame : Frame
    {
        public static readonly BindableProperty UnitProperty =
            BindableProperty.Create(nameof(Unit), typeof(string), typeof(UnitFrame));

        public string Unit
        {
            get => (string)GetValue(UnitProperty);
            set
            {
                // An equal string skips SetValue, so setting the same unit again raises no change.
                if (string.Equals(Unit, value))
                    return;

                SetValue(UnitProperty, value);
                OnPropertyChanged();
            }
        }

        public UnitFrame()
        {
            BackgroundColor = Color.Transparent;
            HasShadow = false;
            Padding = new Thickness(0, 10, 10, 10);

            // The label binds to this frame rather than its BindingContext, so Unit changes reach
            // it whatever the page binds.
            Content = new Label
            {
                FontFamily = AppFonts.DefaultRegular,
            }
                .Bind(Label.TextProperty, nameof(Unit), source: this)
                .FontSize(20)
                .DynamicResource(Label.TextColorProperty, AppColorResources.UnitFrameTextColor);
        }
    }
}
