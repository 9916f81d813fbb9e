// Stands in for Sharpnado.MaterialFrame: a Frame with a material theme and blur style (the blur is
// visual only, so nothing more is drawn on the stand-in phone).
using Xamarin.Forms;

namespace Sharpnado.MaterialFrame
{
    public class MaterialFrame : Frame
    {
        public enum Theme { Light, Dark, Acrylic, AcrylicBlur }
        public enum BlurStyle { Light, ExtraLight, Dark }

        public static readonly BindableProperty MaterialThemeProperty = BindableProperty.Create(nameof(MaterialTheme), typeof(Theme), typeof(MaterialFrame), Theme.Light);
        public static readonly BindableProperty MaterialBlurStyleProperty = BindableProperty.Create(nameof(MaterialBlurStyle), typeof(BlurStyle), typeof(MaterialFrame), BlurStyle.Light);

        public Theme MaterialTheme { get => (Theme)GetValue(MaterialThemeProperty); set => SetValue(MaterialThemeProperty, value); }
        public BlurStyle MaterialBlurStyle { get => (BlurStyle)GetValue(MaterialBlurStyleProperty); set => SetValue(MaterialBlurStyleProperty, value); }
    }

    public static class Initializer
    {
        public static void Initialize(bool loggerEnable, bool debugLogEnable) { }
    }
}
