/*
 * Wraps a borderless editor in a themed, rounded frame and exposes the editor's text as
 * EditorText, bound to the editor with this grid as source. AutoSize and IsReadOnly are plain
 * pass-throughs to the editor rather than bindable properties, so they can be set but not bound.
 */
using Cyvirex.Constants;
using Cyvirex.Renderers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Grids.EditorGrids
{
    /// <summary>
    /// Multi-line text row in an entry frame. EditorText binds two-way by default.
    /// </summary>
    public class EditorGrid : Grid
    {
        /// <summary>
        /// Because the default mode is two-way, a page that binds EditorText with no mode gets
        /// typed text written back to its source.
        /// </summary>
        public static readonly BindableProperty EditorTextProperty =
            BindableProperty.Create(nameof(EditorText), typeof(string), typeof(EditorGrid), null, BindingMode.TwoWay);

        private readonly BorderlessEditor _editor;

        public EditorGrid()
        {
            // Editor text binds two-way by default, so typing updates EditorText, which then
            // updates any outer binding.
            _editor = new BorderlessEditor { BackgroundColor = Color.Transparent }
                .Bind(Editor.TextProperty, nameof(EditorText), source: this)
                .DynamicResources(
                    (Editor.FontFamilyProperty, BaseFonts.DefaultRegular),
                    (Editor.FontSizeProperty, BaseFonts.EntryTextFontSize),
                    (Editor.TextColorProperty, BaseColorResources.EntryTextColor));

            // The vertical margin of 5 and side padding of 10 are fixed, while corner radius and
            // colours follow theme resources.
            Children.Add(new Frame
            {
                Content = _editor,
                HasShadow = false,
                Margin = new Thickness(0, 5),
                Padding = new Thickness(10, 0)
            }.DynamicResources(
                (Frame.CornerRadiusProperty, BaseLayouts.EntryFrameCornerRadius),
                (BackgroundColorProperty, BaseColorResources.EntryFrameBackgroundColor),
                (Frame.BorderColorProperty, BaseColorResources.EntryFrameBorderColor)));

            this.DynamicResource(PaddingProperty, BaseLayouts.BaseGridPadding);
        }

        public EditorAutoSizeOption AutoSize
        {
            get => _editor.AutoSize;
            set => _editor.AutoSize = value;
        }

        public string EditorText
        {
            get => (string)GetValue(EditorTextProperty);
            set
            {
                if (string.Equals(EditorText, value)) return;
                SetValue(EditorTextProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsReadOnly
        {
            get => _editor.IsReadOnly;
            set => _editor.IsReadOnly = value;
        }
    }
}
