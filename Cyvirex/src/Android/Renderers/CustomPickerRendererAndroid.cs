/*
 * Draws a CustomPicker as a rounded, bordered box and swaps its border colour when an error flag
 * changes. On first attachment, the native background is replaced with a GradientDrawable built
 * from the element's background colour, border width and colour, and corner radius. Later, changes
 * to IsBorderErrorVisible restroke that same drawable. UpdateBorders relies on the drawable set at
 * attach being in place, so attachment must happen before any error toggle.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Cyvirex.Renderers;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(CustomPicker), typeof(Cyvirex.Android.Renderers.CustomPickerRendererAndroid))]

namespace Cyvirex.Android.Renderers
{
    public class CustomPickerRendererAndroid : PickerRenderer
    {
        /// <summary>
        /// Hides the base class's static Init with a method that does nothing.
        /// </summary>
        public static new void Init()
        {
        }

        public CustomPickerRendererAndroid(Context context) : base(context)
        {
        }

        /// <summary>
        /// ApplyDimension with Dip multiplies the value by the display density. For example, 8 at
        /// density 2.75 gives 22 pixels.
        /// </summary>
        public static float DpToPixels(Context context, float valueInDp)
        {
            DisplayMetrics metrics = context?.Resources?.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, metrics);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            // Runs only on first attachment, so the background is built once per renderer.
            if (e.OldElement == null)
            {
                var element = (CustomPicker)Element;
                Control.Background = null;
                var layoutParams = new MarginLayoutParams(Control.LayoutParameters);
                layoutParams.SetMargins(0, 0, 0, 0);
                LayoutParameters = layoutParams;
                Control.LayoutParameters = layoutParams;
                // The 10 here is in raw pixels, not density-independent units, so the text inset
                // varies with screen density.
                Control.SetPadding(10, 0, 0, 0);
                SetPadding(0, 0, 0, 0);
                var background = new GradientDrawable();
                background.SetShape(ShapeType.Rectangle);

                background.SetColor(element.BackgroundColor.ToAndroid());
                // The border width is used as a pixel stroke width without density conversion,
                // while the corner radius below is converted.
                background.SetStroke(element.BorderWidth, element.BorderColor.ToAndroid());
                background.SetCornerRadius(DpToPixels(base.Context, Convert.ToSingle(element.CornerRadius)));
                Control.SetBackground(background);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Control == null)
                return;

            // The change is matched by property name alone, so the picker's own property of the
            // same name triggers it.
            if (e.PropertyName == RoundedEntry.IsBorderErrorVisibleProperty.PropertyName)
            {
                UpdateBorders();
            }

        }

        private void UpdateBorders()
        {
            // The background built in OnElementChanged is kept, with its colour and corners; only
            // its border changes, to the error colour and back to the picker's own.
            var gd = (GradientDrawable)Control.Background;

            if (((CustomPicker)Element).IsBorderErrorVisible)
            {
                // The error border has a fixed width of 3 pixels, whatever the picker's
                // BorderWidth is.
                gd.SetStroke(3, ((CustomPicker)Element).BorderErrorColor.ToAndroid());
            }
            else
            {
                gd.SetStroke(((CustomPicker)Element).BorderWidth, ((CustomPicker)Element).BorderColor.ToAndroid());
                Control.SetBackground(gd);
            }

            Control.SetBackground(gd);
        }
    }
}
