/*
 * Shows the app's version and build number in one content block, taking both values from the view
 * model through bindings and adding a fixed note under them; the footer is hidden and the page
 * takes no input.
 */
using System.Collections.Generic;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Grids.LabelValue;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Views.About.Details;

public class DetailsPage : HeadingFooterPage<DetailsPageViewModel>
{
    public DetailsPage(DetailsPageViewModel viewModel) : base(viewModel)
    {
        IsFooterVisible = false;

        PageTitle = "Application Info";
    }

    public override void Build()
    {
            #region Codebase Block

            var aboutBlock = new ContentBlock(title: "Codebase")
            {
                CustomFrame = new List<View>
                {
                    new LabelValueGrid
                    {
                        // The value side binds by the string path CurrentVersion (and CurrentBuild
                        // below). A path the view model lacks raises no error and just leaves the
                        // value empty, so renaming either property means renaming it here too.
                        LabelText = "Version"
                    }.Bind(LabelValueGrid.ValueTextProperty, "CurrentVersion", source: ViewModel),
                    new ContentBlockLine(),
                    new LabelValueGrid
                    {
                        LabelText = "Build"
                    }.Bind(LabelValueGrid.ValueTextProperty, "CurrentBuild", source: ViewModel),
                    new ContentBlockLabel(text:
                        "This is an early release of our application. We're working hard to add new features and remove bugs, so please keep the application updated to ensure you always have the latest release."),
                    new ContentBlockEndSpacer()
                }
            };

            #endregion

            var contentStack = new ContentStack
            {
                aboutBlock
            };

            // The stack holds only the codebase block, and assigning it to InnerContent is how the
            // page shows it.
            InnerContent = contentStack;
    }
}
