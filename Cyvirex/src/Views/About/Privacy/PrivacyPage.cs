/*
 * Renders the static privacy policy as eight titled content blocks on a page with no footer and no
 * inputs. Most text is fixed; the app's display name is read from Xamarin.Essentials when Build
 * runs, and the first block ends with a tappable web address that opens in the system browser.
 */
using System.Collections.Generic;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Essentials;
using Xamarin.Forms;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;
using Cyvirex.Helpers.Command;

namespace Cyvirex.Views.About.Privacy;

public class PrivacyPage : HeadingFooterPage<PrivacyPageViewModel>
{
    /// <summary>
    /// The view model has no members of its own, but the base page takes one.
    /// </summary>
    public PrivacyPage(PrivacyPageViewModel viewModel) : base(viewModel)
    {
        IsFooterVisible = false;

        PageTitle = "Privacy Policy";
    }

    /// <summary>
    /// Only creates controls and assigns InnerContent; because AppInfo.Name is read here, the name
    /// shown is the one current when the page is built.
    /// </summary>
    public override void Build()
    {
        #region Privacy Block

        var privacyBlock = new ContentBlock(title: "Privacy Policy")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockHeaderLabel
                {
                    // The last-updated text is a plain literal and is not tied to the text below,
                    // so it must be edited by hand whenever the policy wording changes.
                    Text = "Last updated: November 15, 2020"
                },
                new ContentBlockLine(),
                new ContentBlockLabel
                {
                    FormattedText = new FormattedString
                    {
                        Spans =
                        {
                            new Span
                            {
                                // Paragraphs are split by \r\n\r\n, and the span ends mid-sentence
                                // with "accessible at " so the next span's address reads as its
                                // continuation; the trailing space keeps the two apart.
                                Text =
                                    $"Cyvirex Ltd (“us”, “we”, or “our”) operates {AppInfo.Name} (the “Service”).\r\n\r\nThis page informs you of our policies regarding the collection, use and disclosure of Personal Information when you use our Service.\r\n\r\nWe will not use or share your information with anyone except as described in this Privacy Policy.\r\n\r\nWe use your Personal Information for providing and improving the Service. By using the Service, you agree to the collection and use of information in accordance with this policy. Unless otherwise defined in this Privacy Policy, terms used in this Privacy Policy have the same meanings as in our Terms and Conditions, accessible at "
                            },
                            new Span
                            {
                                Text = "https://cyvirex.example",
                                TextColor = global::Xamarin.Forms.Color.RoyalBlue
                            }.TapGesture(span =>
                            {
                                // TapGesture adds a tap recognizer to the span and passes it to
                                // this callback; its Command opens the address in the system
                                // browser. The address is written twice, here and in Text, so both
                                // must change together.
                                span.Command = new AsyncSingleCommand(() => Browser.OpenAsync("https://cyvirex.example"));
                            })
                        }
                    }
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Information Collection, and Use

        // The opening sentence ends with a colon and leads into the two bullet labels that follow
        // it.
        var infoCollectionBlock = new ContentBlock(title: "Information Collection, and Use")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel(text:
                    "While using our Service, we may ask you to provide us with certain personally identifiable information that can be used to contact or identify you. Personally identifiable information (“Personal Information”) may include, but is not limited to:"),
                new ContentBlockBulletLabel
                {
                    Text = "Name"
                },
                new ContentBlockBulletLabel
                {
                    Text = "Email address"
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Log Data

        // This block and each one after it share one shape: a single label followed by
        // ContentBlockEndSpacer as the last child, as every block on this page ends.
        var logDataBlock = new ContentBlock(title: "Log data")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    Text =
                        "We collect information that your mobile phone sends whenever you visit our Service (“Log Data”). This Log Data may include information such as your mobile phone’s operating system (“OS”), mobile phone type, mobile phone OS version, the pages of our Service that you visit, the time and date of your visit, the time spent on those pages, and other statistics."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Service Providers

        var serviceProvidersBlock = new ContentBlock(title: "Service providers")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    // Text is set through the property here, while the collection block above
                    // passes it to the constructor; both forms are used on this page.
                    Text =
                        "We may employ third party companies and individuals to facilitate our Service, to provide the Service on our behalf, to perform Service-related services or to assist us in analyzing how our Service is used.\r\n\r\nThese third parties have access to your Personal Information only to perform these tasks on our behalf and are obligated not to disclose or use it for any other purpose."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Security

        var securityBlock = new ContentBlock(title: "Security")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    Text =
                        "The security of your Personal Information is important to us, but remember that no method of transmission over the Internet, or method of electronic storage is 100% secure. While we strive to use commercially acceptable means to protect your Personal Information, we cannot guarantee its absolute security."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Compliance with Laws

        var complianceWithLawsBlock = new ContentBlock(title: "Compliance with laws")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    Text = "We will disclose your Personal Information where required to do so by law or subpoena."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        #region Changes to this Privacy Policy

        var changesBlock = new ContentBlock(title: "Changes to this privacy policy")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockLabel
                {
                    Text =
                        "We may update our Privacy Policy from time to time. We will notify you of any changes by posting the new Privacy Policy on this page.\r\n\r\nYou are advised to review this Privacy Policy periodically for any changes. Changes to this Privacy Policy are effective when they are posted on this page."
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
                    Text = "If you have any questions about this Privacy Policy, please contact us."
                },
                new ContentBlockEndSpacer()
            }
        };

        #endregion

        // The collection initializer adds the blocks in the order listed, so change the sequence
        // here, not the order of the declarations above.
        var content = new ContentStack
        {
            privacyBlock,
            infoCollectionBlock,
            logDataBlock,
            serviceProvidersBlock,
            securityBlock,
            complianceWithLawsBlock,
            changesBlock,
            contactBlock
        };

        // Until InnerContent is assigned, none of the blocks above is shown.
        InnerContent = content;
    }
}
