/*
 * Builds the About screen as a vertical stack of two content blocks, one for feedback and one for
 * information. Each row is an ArrowGrid whose tap command is bound by name to a command on the
 * view model, so a tap runs that view-model command. ContentBlockLine rows act as separators and a
 * ContentBlockEndSpacer closes each block. The constructor sets the title, and Build assigns the
 * finished stack as the page's inner content.
 */
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Grids.ArrowGrids;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;

namespace Cyvirex.Views.About;

/// <summary>
/// Root About page with feedback and information sections; the back icon is hidden.
/// </summary>
public class AboutPage : HeadingFooterPage<AboutPageViewModel>
{
    public AboutPage(AboutPageViewModel viewModel) : base(viewModel)
    {
        PageTitle = "About";
        BackIconVisible = false;
    }

    /// <summary>
    /// Each call creates a fresh set of views and replaces whatever InnerContent held before.
    /// </summary>
    public override void Build()
    {
        // The blocks are added in initializer order, feedback first and information second.
        var contentStack = new ContentStack
        {
            FeedbackBlock(),
            InformationBlock()
        };

        // The stack only reaches the base page through this assignment.
        InnerContent = contentStack;
    }

    /// <summary>
    /// A separator line sits only between the first and second rows, so "Review app" and "Share
    /// with Friends" follow each other directly.
    /// </summary>
    private ContentBlock FeedbackBlock()
    {
        // Each binding takes the property name from nameof on the view model, so renaming a
        // command there breaks the build instead of leaving a dead row.
        return new ContentBlock("Feedback")
        {
            CustomFrame = new List<View>
            {
                new ArrowGrid
                {
                    // Icon glyphs are font code points; the label text identifies each row.
                    IconText = "\uF4B6",
                    IconBackgroundColor = BaseIconColors.Purple,
                    LabelText = "Talk to us"
                }.Bind(ArrowGrid.TapCommandProperty, nameof(ViewModel.TalkToUsCmd), source: ViewModel),
                new ContentBlockLine(),
                new ArrowGrid
                {
                    IconText = "\uE39B",
                    IconBackgroundColor = BaseIconColors.Wisteria,
                    LabelText = "Review app"
                }.Bind(ArrowGrid.TapCommandProperty, nameof(ViewModel.ReviewAppCmd), source: ViewModel),
                new ArrowGrid
                {
                    IconText = FontAwesomeIcons.ShareAlt,
                    IconBackgroundColor = BaseIconColors.Asphalt,
                    LabelText = "Share with Friends"
                }.Bind(ArrowGrid.TapCommandProperty, nameof(ViewModel.ShareWithFriendsCmd), source: ViewModel),
                new ContentBlockEndSpacer()
            }
        };
    }

    /// <summary>
    /// Opens with an explanatory label, and a line separates each of the three rows.
    /// </summary>
    private ContentBlock InformationBlock()
    {
        return new ContentBlock("Information")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel { Text = "Tap below to view application information screens:" },
                new ArrowGrid
                {
                    IconBackgroundColor = BaseIconColors.Orange,
                    IconText = FontAwesomeIcons.InfoCircle,
                    LabelText = "Application Info"
                }.Bind(ArrowGrid.TapCommandProperty, nameof(ViewModel.OpenDetailsPageCmd), source: ViewModel),
                new ContentBlockLine(),
                new ArrowGrid
                {
                    IconBackgroundColor = BaseIconColors.Yellow,
                    IconText = "\uF023",
                    LabelText = "Privacy Policy"
                }.Bind(ArrowGrid.TapCommandProperty, nameof(ViewModel.OpenPrivacyPageCmd), source: ViewModel),
                new ContentBlockLine(),
                new ArrowGrid
                {
                    IconBackgroundColor = BaseIconColors.Blue2,
                    IconText = "\uF70E",
                    LabelText = "Terms and Conditions"
                }.Bind(ArrowGrid.TapCommandProperty, nameof(ViewModel.OpenTermsPageCmd), source: ViewModel),
                new ContentBlockEndSpacer()
            }
        };
    }
}
