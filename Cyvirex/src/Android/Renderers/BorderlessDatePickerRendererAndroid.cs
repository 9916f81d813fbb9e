/*
 * Strips the native date picker of its background, margins and padding, so only the date text
 * shows and no border is drawn around it. It runs once per element change, whenever a native
 * control exists.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Cyvirex.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(BorderlessDatePicker), typeof(Cyvirex.Android.Renderers.BorderlessDatePickerRendererAndroid))]

namespace Cyvirex.Android.Renderers
{
    public class BorderlessDatePickerRendererAndroid : DatePickerRenderer
    {
        public BorderlessDatePickerRendererAndroid(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                Control.Background = null;
                // The existing layout parameters are copied into a margin-aware instance, so their
                // width and height are kept while the margins are zeroed.
                var layoutParams = new MarginLayoutParams(Control.LayoutParameters);
                layoutParams.SetMargins(0, 0, 0, 0);
                // The same parameters go to both the renderer's container and the native control,
                // so neither adds spacing around the other.
                LayoutParameters = layoutParams;
                Control.LayoutParameters = layoutParams;
                Control.SetPadding(0, 0, 0, 0);
                SetPadding(0, 0, 0, 0);
            }
        }
    }
}
