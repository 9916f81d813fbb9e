/*
 * Draws the custom RoundedEntry on Android as an EditText that does not open the soft keyboard on
 * focus and has 12 dp side padding. With curved corners enabled, the background is a filled,
 * stroked rectangle whose corner radius is converted from dp. Otherwise it is a 10 px rounded
 * border, and any change to IsBorderErrorVisible swaps in that border, grey or in the error color.
 * DpToPixels scales by screen density, so at density 2.0, 12 dp gives 24 pixels.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Cyvirex.Renderers;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(RoundedEntry), typeof(Cyvirex.Android.Renderers.RoundedEntryRendererAndroid))]

namespace Cyvirex.Android.Renderers
{
    public class RoundedEntryRendererAndroid : EntryRenderer
    {
        public RoundedEntryRendererAndroid(Context context) : base(context)
        {
        }

        public static float DpToPixels(Context context, float valueInDp)
        {
            DisplayMetrics metrics = context?.Resources?.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, metrics);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            // NewElement is null when the renderer is detached, so setup runs only when an element
            // is attached.
            if(e.NewElement is not null)
            {
                Control.ShowSoftInputOnFocus = false;

                var element = (RoundedEntry)Element;
                if (element.IsCurvedCornersEnabled)
                {

                    var gradientDrawable = new GradientDrawable();
                    gradientDrawable.SetShape(ShapeType.Rectangle);
                    gradientDrawable.SetColor(element.BackgroundColor.ToAndroid());
                    // BorderWidth is passed as raw pixels, while the corner radius below is
                    // converted from dp.
                    gradientDrawable.SetStroke(element.BorderWidth, element.BorderColor.ToAndroid());

                    gradientDrawable.SetCornerRadius(DpToPixels(Context,Convert.ToSingle(element.CornerRadius)));
                    Control.SetBackground(gradientDrawable);
                }
                else
                {
                    // The plain border shape is the background only where no curved one was built.
                    UpdateBorders();
                }
                // Only left and right padding change; top and bottom keep their current values.
                Control.SetPadding( (int)DpToPixels(Context, 12f), Control.PaddingTop, (int)DpToPixels(Context, 12f), Control.PaddingBottom);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control == null) return;
            if (e.PropertyName == RoundedEntry.IsBorderErrorVisibleProperty.PropertyName)
            {
                UpdateBorders();
            }
        }

        private void UpdateBorders()
        {
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            // The stroke width of 3 and radius of 10 are pixels, not dp, so they appear smaller on
            // denser screens.
            shape.SetCornerRadius(10f);
            if (((RoundedEntry)Element).IsBorderErrorVisible)
            {
                shape.SetStroke(3, ((RoundedEntry)Element).BorderErrorColor.ToAndroid());
            }
            else
            {
                shape.SetStroke(3, global::Android.Graphics.Color.LightGray);
                Control.SetBackground(shape);
            }

            Control.SetBackground(shape);
        }
    }
}
