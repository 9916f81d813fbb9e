/*
 * Builds the feedback form: optional name and email entries and a message editor in one content
 * block, with the heading's Submit link wired to the view model. The link's command and its
 * disabled state both come from the view model, so the view model alone decides when a submission
 * may run; the page only lays out and binds controls.
 */
using System.Collections.Generic;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Grids.EditorGrids;
using Cyvirex.Templates.Grids.WideEntryGrids;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;
using Cyvirex.Templates.Pages.Base;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Views.About.FB;

public class FBPage : HeadingFooterPage<FBPageViewModel>
{
    public FBPage(FBPageViewModel vm) : base(vm)
    {
        IsFooterVisible = false;

        PageTitle = "Talk to us";
        RightLinkTitle = "Submit";
        RightLinkVisible = true;
        // Both heading bindings name the view model as their source. The link starts disabled
        // because the view model's flag starts true and stays so until a non-blank message is
        // typed.
        this.Bind(HeadingBase.RightLinkCmdProperty, "SubmitBtnCmd", source: ViewModel)
            .Bind(HeadingBase.RightLinkDisabledProperty, "IsRightLinkDisabled", source: ViewModel);
    }

    public override void Build()
    {
            #region Feedback

            // The header labels and entries bind without an explicit source, so they resolve
            // against the binding context, while the editor names the view model directly; with
            // TextChanges the editor grows as the message gets longer.
            var feedbackBlock = new ContentBlock(title: "Feedback")
            {
                CustomFrame = new List<View>
                {
                    new ContentBlockLabel("We'd love to hear from you. Please contact us if you have questions, issues or suggestions."),
                    new ContentBlockLine(),
                    new ContentBlockHeaderLabel().Bind(Label.TextProperty, "NameHeader"),
                    new WideEntryGrid().Bind(WideEntryGrid.EntryTextProperty, "NameText"),
                    new ContentBlockHeaderLabel().Bind(Label.TextProperty, "EmailHeader"),
                    new WideEntryGrid().Bind(WideEntryGrid.EntryTextProperty, "EmailText"),
                    new ContentBlockHeaderLabel().Bind(Label.TextProperty, "MessageHeader"),
                    new EditorGrid
                    {
                        AutoSize = EditorAutoSizeOption.TextChanges,
                        IsReadOnly = false
                    }.Bind(EditorGrid.EditorTextProperty, "MessageText", source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            };

            #endregion

            var infoStack = new ContentStack
            {
                feedbackBlock
            };

            InnerContent = infoStack;
    }
}
