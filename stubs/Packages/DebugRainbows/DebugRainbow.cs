// Stands in for Xamarin.Forms.DebugRainbows: the attached debug-overlay properties (the overlay
// itself is not drawn on the stand-in phone).
namespace Xamarin.Forms.DebugRainbows
{
    public static class DebugRainbow
    {
        public static readonly BindableProperty ShowColorsProperty = BindableProperty.CreateAttached("ShowColors", typeof(bool), typeof(DebugRainbow), false);
        public static readonly BindableProperty ShowGridProperty = BindableProperty.CreateAttached("ShowGrid", typeof(bool), typeof(DebugRainbow), false);
        public static readonly BindableProperty GridLineOpacityProperty = BindableProperty.CreateAttached("GridLineOpacity", typeof(double), typeof(DebugRainbow), 1.0);
    }
}
