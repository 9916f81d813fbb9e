/*
 * Makes the native text view of an AdaptiveLabel shrink or grow its text to fit the view's width,
 * and reports the native line count back to the label. Auto-sizing is switched on once, when the
 * label is attached and its flag is set. After each text change, the line count is read and copied
 * back to the label.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using Cyvirex.Templates.Labels;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AdaptiveLabel), typeof(Cyvirex.Android.Renderers.AdaptiveLabelAndroid))]

namespace Cyvirex.Android.Renderers
{
    public class AdaptiveLabelAndroid : LabelRenderer
    {
        public AdaptiveLabelAndroid(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            var label = Element as AdaptiveLabel;
            if (label != null)
            {
                // When the flag is off, the native text view keeps its default fixed text size.
                if (!label.ShouldAdjustFontSizeToFitWidth)
                {
                    return;
                }

                // Uniform mode scales the text evenly on both axes, between the default minimum
                // and maximum sizes.
                TextViewCompat.SetAutoSizeTextTypeWithDefaults(Control, (int)AutoSizeTextType.Uniform);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control == null || Element == null)
                return;

            if (e.PropertyName == nameof(Label.Text))
            {
                // Post queues the read behind the pending layout pass, so LineCount reflects the
                // new text rather than the old.
                Control.Post(() =>
                {
                    (Element as AdaptiveLabel).LineCount = Control.LineCount;
                });
            }
        }
    }
}
