/*
 * Builds the settings screen as a stack of content blocks, and Build puts only the display block
 * into it. That block has three rows: an arrow row that opens the appearance page and shows the
 * current theme text, a two-button row for font size, and a one-button toggle for the device
 * status bar. Every caption, state, value and command on these rows is bound to the view model, so
 * the rows only forward taps and show what it supplies.
 */
using System.Collections.Generic;
using Cyvirex.Constants;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Grids.ArrowGrids;
using Cyvirex.Templates.Grids.OneButtonGrids;
using Cyvirex.Templates.Grids.TwoButtonGrids;
using Cyvirex.Templates.Lines;
using Cyvirex.Templates.Misc;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Views.Settings
{
    public class SettingsPage : HeadingFooterPage<SettingsPageViewModel>
    {
        /// <summary>
        /// Each call creates a fresh block and fresh views; rows are split by ContentBlockLine and
        /// closed by ContentBlockEndSpacer. The font-size buttons take their captions from
        /// FontSizeMText and FontSizePText, and the status-bar button takes both state and text
        /// from the view model.
        /// </summary>
        ContentBlock DisplayBlock() => new ContentBlock("Display")
        {
            CustomFrame = new List<View>
            {
                new Spacer(),
                new ArrowGrid{ IconText = "\uF53F", IconBackgroundColor = BaseIconColors.Pink, LabelText = "Appearance" }
                    .Bind(ArrowGrid.TapCommandProperty, nameof(ViewModel.OpenAppearancePageCmd), source:ViewModel)
                    .Bind(ArrowGrid.ValueTextProperty, nameof(ViewModel.ThcLabel), source:ViewModel),

                new ContentBlockLine(),
                new TwoButtonGrid{ IconBackgroundColor = BaseIconColors.Blue1, IconText = "\uF894", Title="Font Size", DynamicButtonWidth = false }
                    .Bind(TwoButtonGrid.FirstBtnTextProperty, nameof(ViewModel.FontSizeMText), source:ViewModel)
                    .Bind(TwoButtonGrid.SecondBtnTextProperty, nameof(ViewModel.FontSizePText), source:ViewModel)
                    .Bind(ArrowGrid.ValueTextProperty, nameof(ViewModel.FontSizeLabel), source:ViewModel)
                    .Bind(ArrowGrid.TapCommandProperty, nameof(ViewModel.FontSizeCmd), source:ViewModel),

                new ContentBlockLine(),
                new OneButtonGrid{ IconBackgroundColor = BaseIconColors.Purple, IconText = "\uF376", LabelText = "Show Device Status Bar", DynamicButtonWidth = false}
                    .Bind(OneButtonGrid.BtnStateProperty, nameof(ViewModel.ShowStatusBarState), source:ViewModel)
                    .Bind(OneButtonGrid.BtnTextProperty, nameof(ViewModel.ShowStatusBarText), source:ViewModel)
                    .Bind(OneButtonGrid.TapCommandProperty, nameof(ViewModel.ShowStatusBarCmd), source:ViewModel),
                new ContentBlockEndSpacer()
            }
        };

        /// <summary>
        /// Builds an application settings block whose frame holds only an end spacer.
        /// </summary>
        ContentBlock SettingsBlock() => new ContentBlock("Application Settings")
        {
            CustomFrame = new List<View>
            {
                new ContentBlockEndSpacer()
            }
        };

        /// <summary>
        /// Hides the back icon and sets the title; the content itself comes from Build.
        /// </summary>
        public SettingsPage(SettingsPageViewModel viewModel):base(ref viewModel)
        {
            BackIconVisible = false;
            PageTitle = "Settings";
        }

        /// <summary>
        /// The stack receives a newly built display block each time Build runs, and InnerContent
        /// then takes the stack.
        /// </summary>
        public override void Build()
        {
            ContentStack stack = new ContentStack
            {
                Children =
                {
                    DisplayBlock()
                }
            };

            InnerContent = stack;
        }
    }
}
