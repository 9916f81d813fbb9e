/*
 * Replaces the native entry's background with a transparent drawable, so the single-line field
 * shows no border or underline.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Cyvirex.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(BorderlessEntry), typeof(Cyvirex.Android.Renderers.BorderlessEntryRendererAndroid))]

namespace Cyvirex.Android.Renderers
{
    public class BorderlessEntryRendererAndroid : EntryRenderer
    {


        public BorderlessEntryRendererAndroid(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // This runs on every element change while a native control exists.
                Control.Background = new ColorDrawable(global::Android.Graphics.Color.Transparent);
            }
        }
    }
}
