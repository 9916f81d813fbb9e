// Stands in for Android.Views of the Xamarin.Android bindings: views and the activity's window,
// whose flags and bar colours the phone reports.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Stubs;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) => Context = context;

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        internal int Id { get; set; }

        public Drawable Background { get; set; }
        public void SetBackground(Drawable background) => Background = background;
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams();

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public void SetPadding(int left, int top, int right, int bottom) =>
            (PaddingLeft, PaddingTop, PaddingRight, PaddingBottom) = (left, top, right, bottom);

        public float Elevation { get; set; }
        public float TranslationZ { get; set; }
        internal float Z { get; private set; }
        public void SetZ(float z) => Z = z;
        internal int OutlineSpotShadowColor { get; private set; }
        public void SetOutlineSpotShadowColor(int color) => OutlineSpotShadowColor = color;

        public virtual View FindViewById(int id) => Id == id ? this : null;

        internal IOnClickListener OnClickListener { get; private set; }
        public void SetOnClickListener(IOnClickListener l) => OnClickListener = l;

        /// <summary>Runs the action on the main thread, after what is queued there now.</summary>
        public bool Post(Action action)
        {
            PhoneHost.Loop.BeginInvoke(action);
            return true;
        }

        public interface IOnClickListener
        {
            void OnClick(View v);
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        internal void AddView(View child) => _children.Add(child);

        public override View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (var child in _children)
                if (child.FindViewById(id) is View found) return found;
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
        }

        public class MarginLayoutParams : LayoutParams
        {
            /// <summary>
            /// The source is ignored, where Android copies its width and height; here a
            /// LayoutParams carries no size to copy.
            /// </summary>
            public MarginLayoutParams(LayoutParams source)
            {
            }

            internal int LeftMargin, TopMargin, RightMargin, BottomMargin;

            public void SetMargins(int left, int top, int right, int bottom) =>
                (LeftMargin, TopMargin, RightMargin, BottomMargin) = (left, top, right, bottom);
        }
    }

    public sealed class ViewTreeObserver : Java.Lang.Object
    {
    }

    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 0x400,
        TranslucentStatus = 0x4000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    public enum GravityFlags
    {
        CenterHorizontal = 1,
    }

    public sealed class Window : Java.Lang.Object
    {
        internal Window() => DecorView = new View(Android.App.Application.Context);

        internal WindowManagerFlags Flags { get; private set; }

        public View DecorView { get; }

        public void AddFlags(WindowManagerFlags flags)
        {
            Flags |= flags;
            PhoneHost.Report("window flags added: " + flags);
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            Flags &= ~flags;
            PhoneHost.Report("window flags cleared: " + flags);
        }

        /// <summary>
        /// Reported whatever the window flags are; on Android the colour shows only when
        /// DrawsSystemBarBackgrounds is set and TranslucentStatus is not.
        /// </summary>
        public void SetStatusBarColor(Color color) => PhoneHost.Report("status bar colour " + color);

        public void SetNavigationBarColor(Color color) => PhoneHost.Report("navigation bar colour " + color);
    }
}
