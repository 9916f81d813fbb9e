/*
 * Restyles the native search view and takes over its clear button. On attach, it looks up the
 * view's internal plate and close-button ids by name, makes the plate transparent and registers
 * this renderer as the close button's click listener. Colours are applied at attach and again on
 * each BackgroundColor change. A click on the close button expands the view, empties the query and
 * runs the element's ClearCmd.
 */
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Views;
using Android.Widget;
using Cyvirex.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(BorderlessSearchBar), typeof(Cyvirex.Android.Renderers.BorderlessSearchBarAndroid))]

namespace Cyvirex.Android.Renderers
{
    public partial class BorderlessSearchBarAndroid : SearchBarRenderer, global::Android.Views.View.IOnClickListener
    {
        public BorderlessSearchBarAndroid(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // The internal id is resolved at run time from its full resource name, as it is
                // not available as a compile-time constant.
                int plateId = Resources.GetIdentifier("android:id/search_plate", null, null);
                Control?.FindViewById(plateId).SetBackgroundColor(global::Android.Graphics.Color.Transparent);

                int closeButtonId = Resources.GetIdentifier("android:id/search_close_btn", null, null);
                // Registering this renderer replaces the close button's own click behaviour, so
                // OnClick below is what clears the field.
                Control?.FindViewById(closeButtonId).SetOnClickListener(this);

                ManipulateBorderlessSearchBarColors(e.NewElement as BorderlessSearchBar);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName)
            {
                ManipulateBorderlessSearchBarColors(sender as BorderlessSearchBar);
            }
        }

        /// <summary>
        /// Passing false to SetQuery empties the text without submitting it as a search. ClearCmd
        /// is then executed with a null parameter.
        /// </summary>
        public void OnClick(global::Android.Views.View v)
        {
            Control.SetIconifiedByDefault(false);
            Control.SetQuery("", false);
            ((BorderlessSearchBar)Element).ClearCmd.Execute(null);
        }


    }
}
