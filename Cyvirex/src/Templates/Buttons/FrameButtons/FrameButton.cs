/*
 * Builds a tappable text button from a Frame. The constructor creates a centred Label and binds
 * its text, colour and size to the frame's own bindable properties, then binds a tap gesture to
 * TapCommand. Setting one of these properties stores it in its BindableProperty, and the binding
 * passes it on to the label. FontFamily is the only value written to the label directly. The frame
 * starts transparent, with no shadow and 10 by 5 padding.
 */
using System.Windows.Input;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Buttons.FrameButtons
{
    /// <summary>
    /// Frame holding one centred text; a tap anywhere on the frame runs TapCommand.
    /// </summary>
    public class FrameButton : Frame
    {
        public static readonly BindableProperty FrameButtonFontSizeProperty =
            BindableProperty.Create(nameof(FrameButtonFontSize), typeof(double), typeof(FrameButton), 14d);

        public static readonly BindableProperty FrameButtonTextColorProperty =
            BindableProperty.Create(nameof(FrameButtonTextColor), typeof(Color), typeof(FrameButton), Color.Default);

        /// <summary>
        /// No default, so the label shows no text until FrameButtonText is set.
        /// </summary>
        public static readonly BindableProperty FrameButtonTextProperty =
            BindableProperty.Create(nameof(FrameButtonText), typeof(string), typeof(FrameButton));

        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(FrameButton));

        private readonly Label _label;

        public FrameButton()
        {
            BackgroundColor = Color.Transparent;
            HasShadow = false;
            Padding = new Thickness(10, 5);

            // source: this binds the label to the frame itself, not to its BindingContext. The
            // frame's BindingContext therefore stays free for a page's view model, and outside
            // bindings to FrameButtonText still reach the label.
            Content = _label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            }.Bind(Label.TextProperty, nameof(FrameButtonText), source: this)
                .Bind(Label.TextColorProperty, nameof(FrameButtonTextColor), source: this)
                .Bind(Label.FontSizeProperty, nameof(FrameButtonFontSize), source: this);

            // The gesture looks up TapCommand on this frame, so a tap anywhere on the frame,
            // padding included, runs it.
            this.BindTapGesture(nameof(TapCommand), this);
        }

        /// <summary>
        /// Passes straight through to the label with no BindableProperty behind it, so it cannot be
        /// the target of a binding.
        /// </summary>
        public string FontFamily
        {
            get => _label.FontFamily;
            set => _label.FontFamily = value;
        }

        public double FrameButtonFontSize
        {
            get => (double)GetValue(FrameButtonFontSizeProperty);
            set
            {
                // Returns early on an equal value, so re-setting the same size does nothing.
                if (FrameButtonFontSize == value) return;
                SetValue(FrameButtonFontSizeProperty, value);
                OnPropertyChanged();
            }
        }

        public string FrameButtonText
        {
            get => (string)GetValue(FrameButtonTextProperty);
            set
            {
                // The static string.Equals counts two nulls as equal and compares the rest by
                // ordinal content.
                if (string.Equals(FrameButtonText, value)) return;
                SetValue(FrameButtonTextProperty, value);
                OnPropertyChanged();
            }
        }

        public Color FrameButtonTextColor
        {
            get => (Color)GetValue(FrameButtonTextColorProperty);
            set
            {
                if (FrameButtonTextColor == value) return;
                SetValue(FrameButtonTextColorProperty, value);
                OnPropertyChanged();
            }
        }

        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set
            {
                // object.Equals compares references unless the command type overrides Equals, so
                // assigning the same command instance again is skipped.
                if (Equals(TapCommand, value)) return;
                SetValue(TapCommandProperty, value);
                OnPropertyChanged();
            }
        }
    }
}
