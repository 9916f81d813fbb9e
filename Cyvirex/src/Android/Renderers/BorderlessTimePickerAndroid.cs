/*
 * Strips the native time picker of its background, margins and padding, so only the time text
 * shows with no surrounding border.
 */
using Android.Content;
using Android.Views;
using Cyvirex.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(BorderlessTimePicker), typeof(Cyvirex.Android.Renderers.BorderlessTimePickerAndroid))]

namespace Cyvirex.Android.Renderers
{
    public class BorderlessTimePickerAndroid : TimePickerRenderer
    {
        public BorderlessTimePickerAndroid(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);
            // OldElement is null only on first attachment, so the restyling is done once per
            // renderer and not repeated when the element is swapped.
            if (e.OldElement == null)
            {
                Control.Background = null;
                var layoutParams = new MarginLayoutParams(Control.LayoutParameters);
                layoutParams.SetMargins(0, 0, 0, 0);
                // The container and the native control share one zero-margin parameter set, and
                // both get zero padding, so no spacing is left on either layer.
                LayoutParameters = layoutParams;
                Control.LayoutParameters = layoutParams;
                Control.SetPadding(0, 0, 0, 0);
                SetPadding(0, 0, 0, 0);
            }
        }
    }
}
