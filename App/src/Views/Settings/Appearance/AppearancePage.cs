/*
 * Builds a settings page with one theme-selection block: an explanatory label, a list of
 * radio-button rows and a message label below them. Each row binds its label text and check mark
 * to its own item's "Text" and "Selected", while its tap command comes from the page's view model
 * and receives the whole item as parameter. The list's items and height, and the message text, are
 * all bound to the view model, so the page keeps no state of its own and changes reach the screen
 * only through these bindings.
 */
using System.Collections.Generic;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Grids.RadioButtonGrids;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Views.Settings.Appearance
{
    public class AppearancePage : HeadingFooterPage<AppearancePageViewModel>
    {
        /// <summary>
        /// Only hides the footer and sets the title; the visible content is assembled separately in
        /// Build.
        /// </summary>
        public AppearancePage(AppearancePageViewModel viewModel):base(ref viewModel)
        {
            IsFooterVisible = false;
            PageTitle = "Appearance";
        }

        public override void Build()
        {
            var contentStack = new ContentStack();

            // CustomFrame lists the block's views top to bottom: label, line, radio list, line,
            // message label, end spacer. The list's HeightRequest is bound to THCCollectionHeight
            // rather than measured, so showing more or fewer rows needs a matching change to that
            // value.
            var cb = new ContentBlock("Theme Selection")
            {
                CustomFrame = new List<View>
                {
                    new ContentBlockLabel{Text = "You can use your device's theme setting, or manually override."},
                    new ContentBlockLine(),
                    new CollectionView
                    {
                        ItemTemplate = new DataTemplate(() =>
                        {
                            // The factory makes a new row for each item; bindings with no source
                            // resolve against that item, so every element of THCCollection needs
                            // "Text" and "Selected", and "." passes the item itself to
                            // THCTappedCmd.
                            ContentStack nestedContentStack = new ContentStack()
                            {
                                Children =
                                {
                                    new RadioButtonGrid()
                                        .Bind(RadioButtonGrid.LabelTextProperty, "Text")
                                        .Bind(RadioButtonGrid.CheckVisibleProperty, "Selected")
                                        .Bind(RadioButtonGrid.TapCommandProperty, nameof(ViewModel.THCTappedCmd), source:ViewModel)
                                        .Bind(RadioButtonGrid.TapCommandParamProperty, ".")
                                }
                            };

                            // Left padding of 10 indents each row relative to the block's label.
                            return nestedContentStack.Paddings(10,0,0,0).FillExpandVertical();

                        })
                    }
                        .Bind(ItemsView.ItemsSourceProperty, nameof(ViewModel.THCCollection),  source:ViewModel)
                        .Bind(VisualElement.HeightRequestProperty, nameof(ViewModel.THCCollectionHeight),  source:ViewModel),

                    new ContentBlockLine(),
                    new ContentBlockLabel().Bind(Label.TextProperty, nameof(ViewModel.THCMessage),  source:ViewModel),

                    new ContentBlockEndSpacer()


                }
            };


            // The stack holds just this one block.
            contentStack.Children.Add(cb);

            // Assigning InnerContent hands the finished stack to the base page.
            InnerContent = contentStack;
        }

        /// <summary>
        /// Returns the same row layout as the item template in Build, typed as object.
        /// </summary>
        object THCItemTemplate() => new ContentStack()
        {
            Children =
            {
                new RadioButtonGrid()
                    .Bind(RadioButtonGrid.LabelTextProperty, "Text")
                    .Bind(RadioButtonGrid.CheckVisibleProperty, "Selected")
                    .Bind(RadioButtonGrid.TapCommandProperty, nameof(ViewModel.THCTappedCmd), source:ViewModel)
                    .Bind(RadioButtonGrid.TapCommandParamProperty, ".")
            }
        }.Paddings(10,0,0,0).FillExpandVertical();
    }
}
