// Stands in for Android.Widget of the Xamarin.Android bindings: the native controls the renderers
// work on.
using System;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Views;

namespace Android.Widget
{
    public enum AutoSizeTextType
    {
        None = 0,
        Uniform = 1,
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        internal string Text { get; set; } = "";
        /// <summary>In pixels.</summary>
        internal float TextSize { get; set; } = 14 * (float)Stubs.PhoneHost.Density;
        /// <summary>The width laid out for the text, in pixels; 0 until known.</summary>
        internal double Width { get; set; }
        internal AutoSizeTextType AutoSizeTextType { get; set; }

        /// <summary>
        /// The lines the text takes: each paragraph wraps at the laid-out width (a character is
        /// taken as half the text size wide); text auto-sized to fit never wraps.
        /// </summary>
        public int LineCount
        {
            get
            {
                var paragraphs = (Text ?? "").Split('\n');
                if (Width <= 0 || AutoSizeTextType == AutoSizeTextType.Uniform) return paragraphs.Length;
                var perLine = Math.Max(1, (int)(Width / (TextSize * 0.5)));
                return paragraphs.Sum(p => Math.Max(1, (p.Length + perLine - 1) / perLine));
            }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public bool ShowSoftInputOnFocus { get; set; } = true;
        public GravityFlags Gravity { get; set; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        internal Android.Graphics.Color? ColorFilter { get; private set; }

        public void SetColorFilter(Android.Graphics.Color color) => ColorFilter = color;
    }

    /// <summary>A search field: its plate holds the search icon, the query text and the close (clear) button.</summary>
    public class SearchView : ViewGroup
    {
        internal event Action<string> QueryTextChange;

        public SearchView(Context context) : base(context)
        {
            var plate = new ViewGroup(context) { Id = context.Resources.GetIdentifier(Resources.FrameworkIds[0], null, null) };
            plate.AddView(new ImageView(context) { Id = context.Resources.GetIdentifier(Resources.FrameworkIds[1], null, null) });
            plate.AddView(new ImageView(context) { Id = context.Resources.GetIdentifier(Resources.FrameworkIds[2], null, null) });
            AddView(plate);
        }
        internal string Query { get; private set; } = "";
        internal bool IconifiedByDefault { get; private set; } = true;

        public void SetIconifiedByDefault(bool iconified) => IconifiedByDefault = iconified;

        public void SetQuery(string query, bool submit)
        {
            if (Query == query) return;
            Query = query;
            QueryTextChange?.Invoke(query);
        }
    }
}
