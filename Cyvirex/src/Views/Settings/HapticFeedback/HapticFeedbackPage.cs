/*
 * Builds a settings page with two option rows, one for button sounds and one for haptic feedback.
 * The constructor sets the page title and hides the footer. Build then fills InnerContent with one
 * content block whose rows take their button state, button text and tap command from the view
 * model passed in.
 */
#region

using Cyvirex.Constants;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Grids.OneButtonGrids;
using Cyvirex.Templates.Lines;
using Cyvirex.Templates.Misc;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

#endregion Usings

namespace Cyvirex.Views.Settings.HapticFeedback
{
    public class HapticFeedbackPage : HeadingFooterPage<HapticFeedbackPageViewModel>
    {
        /// <summary>
        /// The view model goes to the base with the in modifier, so the base gets a read-only
        /// reference to the caller's variable. The ViewModel property used as the binding source in
        /// Build comes from that base.
        /// </summary>
        public HapticFeedbackPage(HapticFeedbackPageViewModel viewModel) : base(in viewModel)
        {
            PageTitle = "Haptic Feedback";
            IsFooterVisible = false;
        }

        /// <summary>
        /// Replaces InnerContent with a single ContentBlock. Views appear in list order, so the two
        /// rows sit between a leading Spacer and a trailing ContentBlockEndSpacer, split by a
        /// ContentBlockLine.
        /// </summary>
        public override void Build()
        {
            // Every binding names source: ViewModel, so the rows read the view model directly
            // rather than through an inherited BindingContext. Property names come from nameof, so
            // renaming a view model member breaks the build instead of silently breaking a
            // binding.
            InnerContent = new ContentBlock
            {
                CustomFrame = new List<View>
                {
                    new Spacer(),

                    new OneButtonGrid
                    {
                        LabelText = "Button Sounds",
                        IconBackgroundColor = BaseIconColors.Purple,
                        IconText = "\uF6A8",
                        DynamicButtonWidth = false
                    }
                        .Bind(BaseGrid.BtnStateProperty, nameof(ViewModel.ButtonSoundsState), source: ViewModel)
                        .Bind(BaseGrid.BtnTextProperty, nameof(ViewModel.ButtonSoundsText), source: ViewModel)
                        .Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.ButtonSoundOptionChangeCmd), source: ViewModel),

                    new ContentBlockLine(),

                    new OneButtonGrid
                    {
                        LabelText = "Haptic Feedback",
                        IconBackgroundColor = BaseIconColors.Purple,
                        IconText = "\uF8F1",
                        DynamicButtonWidth = false
                    }
                        .Bind(BaseGrid.BtnStateProperty, nameof(ViewModel.HapticFeedbackState), source: ViewModel)
                        .Bind(BaseGrid.BtnTextProperty, nameof(ViewModel.HapticFeedbackText), source: ViewModel)
                        .Bind(BaseGrid.TapCommandProperty, nameof(ViewModel.HapticFeedbackOptionChangedCmd), source: ViewModel),

                    new ContentBlockEndSpacer()
                }
            };
        }
    }
}
