/*
 * Renders the static terms of use as six titled content blocks on a page with no footer and no
 * inputs, built the same way as the privacy page. The opening paragraph inserts the app's display
 * name from Xamarin.Essentials when Build runs; every other string here is fixed, and unlike the
 * privacy page nothing is tappable.
 */
using System.Collections.Generic;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Cyvirex.Views.About.Terms;

public class TermsPage : HeadingFooterPage<TermsPageViewModel>
{
    /// <summary>
    /// The view model has no members of its own; the base page needs an instance to build on.
    /// </summary>
    public TermsPage(TermsPageViewModel viewModel) : base(viewModel)
    {
        IsFooterVisible = false;

        PageTitle = "Terms and Conditions";
    }

    /// <summary>
    /// Builds every block, collects them into one stack and assigns it to InnerContent; reading
    /// AppInfo.Name happens here, so the name shown is the one current at build time.
    /// </summary>
    public override void Build()
    {
        #region Terms & Conditions

        var termsBlock = new ContentBlock(title: "Terms & Conditions")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockHeaderLabel
                {
                    // A plain literal, independent of the text below, so it has to be edited by
                    // hand whenever the terms change.
                    Text = "Last updated: November 15, 2020"
                },
                new ContentBlockLine(),
                new ContentBlockLabel
                {
                    Text =
                        $"Please read these Terms of Use (“Terms”, “Terms of Use”) carefully before using {AppInfo.Name} (the “Service”) operated by Cyvirex Ltd (“us”, “we”, or “our”).\r\n\r\nYour access to and use of the Service is conditioned on your acceptance of and compliance with these Terms. These Terms apply to all visitors, users and others who access or use the Service.\r\n\r\nBy accessing or using the Service you agree to be bound by these Terms. If you disagree with any part of the terms then you may not access the Service."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Links to other websites

        // The text refers to other sites, but this block holds no links; every block on this page
        // is a label followed by ContentBlockEndSpacer.
        var linksBlock = new ContentBlock(title: "Links to other websites")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    // Paragraph breaks are written as \r\n\r\n, matching the other long labels on
                    // this page and on the privacy page.
                    Text =
                        "Our Service may contain links to third-party web sites or services that are not owned or controlled by Cyvirex Ltd.\r\n\r\nCyvirex Ltd has no control over, and assumes no responsibility for, the content, privacy policies, or practices of any third party web sites or services. You further acknowledge and agree that Cyvirex Ltd shall not be responsible or liable, directly or indirectly, for any damage or loss caused or alleged to be caused by or in connection with use of or reliance on any such content, goods or services available on or through any such web sites or services.\r\n\r\nWe strongly advise you to read the terms and conditions and privacy policies of any third-party web sites or services that you visit."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Disclaimer

        var disclaimerBlock = new ContentBlock(title: "Disclaimer")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    Text =
                        "Your use of the Service is at your sole risk. The Service is provided on an “AS IS” and “AS AVAILABLE” basis. The Service is provided without warranties of any kind, whether express or implied, including, but not limited to, implied warranties of merchantability, fitness for a particular purpose, non-infringement or course of performance."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Governing law

        // A single label carries both governing-law paragraphs, split by a blank line.
        var governingLawBlock = new ContentBlock(title: "Governing law")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    Text =
                        "These Terms shall be governed and construed in accordance with the laws of United Arab Emirates without regard to its conflict of law provisions.\r\n\r\nOur failure to enforce any right or provision of these Terms will not be considered a waiver of those rights. If any provision of these Terms is held to be invalid or unenforceable by a court, the remaining provisions of these Terms will remain in effect. These Terms constitute the entire agreement between us regarding our Service, and supersede and replace any prior agreements we might have between us regarding the Service."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Changes

        var changesBlock = new ContentBlock(title: "Changes")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    // The notice period is part of the prose only; no code here reads or checks
                    // it.
                    Text =
                        "We reserve the right, at our sole discretion, to modify or replace these Terms at any time. If a revision is material we will try to provide at least 60 days notice prior to any new terms taking effect. What constitutes a material change will be determined at our sole discretion.\r\n\r\nBy continuing to access or use our Service after those revisions become effective, you agree to be bound by the revised terms. If you do not agree to the new terms, please stop using the Service."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Contact us

        var contactBlock = new ContentBlock(title: "Contact us")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    Text = "If you have any questions about these Terms, please contact us."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        // The collection initializer adds the blocks in the listed order, so this list, not the
        // declarations above, sets their sequence.
        var content = new ContentStack
        {
            termsBlock,
            linksBlock,
            disclaimerBlock,
            governingLawBlock,
            changesBlock,
            contactBlock
        };

        // Until InnerContent is assigned, none of the blocks above is shown.
        InnerContent = content;
    }
}
