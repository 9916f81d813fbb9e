/*
 * Applies per-corner radii and a shadow to the native view of a CustomFrame. When the element is
 * attached, each corner radius is converted from device-independent units to pixels and written
 * into the background's GradientDrawable. If HasShadow is set, the shadow radius becomes the
 * view's elevation and z-position, and the shadow colour is set. Corners are skipped when the
 * background is not a GradientDrawable.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Cyvirex.Renderers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using Color = Android.Graphics.Color;
using Math = System.Math;

[assembly: ExportRenderer(typeof(CustomFrame), typeof(Cyvirex.Android.Renderers.CustomFrameRendererAndroid))]

namespace Cyvirex.Android.Renderers
{
    public class CustomFrameRendererAndroid : Xamarin.Forms.Platform.Android.AppCompat.FrameRenderer
    {
        public CustomFrameRendererAndroid(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);

            var frame = e.NewElement as CustomFrame;

            if (frame != null)
            {
                // The corners are set before the shadow. The shadow outline follows the
                // background's shape.
                UpdateCornerRadius();
                if (frame.HasShadow)
                {
                    // Elevation and Z are set to the same value with TranslationZ at zero, because
                    // Z equals elevation plus translation. The view therefore rests at exactly the
                    // shadow radius.
                    Elevation = frame.ShadowRadius;
                    TranslationZ = 0;
                    SetZ(frame.ShadowRadius);
                    SetOutlineSpotShadowColor(frame.ShadowColor.ToAndroid());
                }
            }
        }

        /// <summary>
        /// Each radius is converted to pixels for the current display density. For example, 12 at
        /// density 3 gives 36 pixels.
        /// </summary>
        private void UpdateCornerRadius()
        {

            if (Control != null && Control.Background is GradientDrawable backgroundDrawable)
            {
                var cornerRadius = (Element as CustomFrame)?.CornerRadius;

                if (!cornerRadius.HasValue)
                    return;

                float topLeft = Context.ToPixels(cornerRadius.Value.TopLeft);
                float topRight = Context.ToPixels(cornerRadius.Value.TopRight);
                float bottomLeft = Context.ToPixels(cornerRadius.Value.BottomLeft);
                float bottomRight = Context.ToPixels(cornerRadius.Value.BottomRight);

                // SetCornerRadii takes an x and y radius per corner in clockwise order, starting
                // top-left. That is why bottom-right comes before bottom-left.
                backgroundDrawable.SetCornerRadii(new[]
                {
                    topLeft, topLeft, // Top Left
                    topRight, topRight, // Top Right
                    bottomRight, bottomRight, // Bottom Right
                    bottomLeft, bottomLeft  // Bottom Left
                    });
            }
        }
    }
}
