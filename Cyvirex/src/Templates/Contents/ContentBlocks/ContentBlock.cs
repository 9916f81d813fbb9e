/*
 * Builds a page section as a vertical stack of an optional header label and a rounded CustomFrame
 * whose content is an inner stack of rows. The CustomFrame property setter is the only path that
 * fills that inner stack, by copying the list's views into it.
 */
using System.Collections.Generic;
using Cyvirex.Constants;
using Cyvirex.Templates.Labels;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Contents.ContentBlocks
{
    /// <summary>
    /// Section of a page: an optional title above a rounded frame that holds the rows of
    /// CustomFrame. Assigning a new list replaces the rows shown.
    /// </summary>
    public class ContentBlock : StackLayout
    {
        private readonly StackLayout _rows = new StackLayout { Spacing = 0 };
        private List<View> _customFrame = new List<View>();

        public ContentBlock() : this(null)
        {
        }

        public ContentBlock(string title)
        {
            Spacing = 0;

            // A null title adds no header, and the frame then takes a different margin resource
            // below.
            if (title != null)
                Children.Add(new ContentBlockHeaderLabel { Text = title });

            Children.Add(new Renderers.CustomFrame
            {
                Content = _rows,
                HasShadow = false,
                IsClippedToBounds = true
            }.DynamicResources(
                (Renderers.CustomFrame.CornerRadiusProperty, BaseLayouts.ContentBlockFrameCornerRadius),
                (BackgroundColorProperty, BaseColorResources.ContentBlockFrameBackgroundColor),
                (Frame.BorderColorProperty, BaseColorResources.ContentBlockFrameBorderColor),
                (PaddingProperty, BaseLayouts.ContentBlockFrameBorderPadding),
                (MarginProperty, title != null ? BaseLayouts.ContentBlockCustomFrameMargin : BaseLayouts.ContentBlockFrameMargin)));
        }

        public List<View> CustomFrame
        {
            get => _customFrame;
            set
            {
                // A null list is stored as an empty one, so the getter never returns null. Views
                // reach the rows only here, so adding to the returned list later does not show
                // them.
                _customFrame = value ?? new List<View>();
                _rows.Children.Clear();
                foreach (var view in _customFrame)
                    _rows.Children.Add(view);
            }
        }
    }
}
