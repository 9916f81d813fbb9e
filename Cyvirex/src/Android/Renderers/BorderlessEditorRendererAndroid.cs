/*
 * Gives the native editor a fully transparent background, so no border or underline is drawn and
 * the shared page colour shows through the text area.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Views;
using Android.Widget;
using Cyvirex.Renderers;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Views.ViewTreeObserver;

[assembly: ExportRenderer(typeof(BorderlessEditor), typeof(Cyvirex.Android.Renderers.BorderlessEditorRendererAndroid))]

namespace Cyvirex.Android.Renderers
{
    public class BorderlessEditorRendererAndroid : EditorRenderer
    {


        public BorderlessEditorRendererAndroid(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // A transparent ColorDrawable replaces the default background. This runs on every
                // element change while a control exists, not only the first one.
                Control.Background = new ColorDrawable(global::Android.Graphics.Color.Transparent);
            }
        }
    }
}
