/*
 * Builds the Appearance settings screen in code as one content block holding an explanatory label,
 * a list of theme options and a message label, all wired to AppearancePageViewModel. The list's
 * items, its height and the message below it come from the view model's THCCollection,
 * THCCollectionHeight and THCMessage. Tapping a row passes that row's item to the view model,
 * which updates the selection and the message.
 */
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Contents.ContentBlocks;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Grids.RadioButtonGrids;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;

namespace Cyvirex.Views.Settings.Appearance;

public class AppearancePage : HeadingFooterPage<AppearancePageViewModel>
{
    public AppearancePage(AppearancePageViewModel viewModel) : base(viewModel)
    {
        IsFooterVisible = false;

        PageTitle = "Appearance";

        NavigationBarRightIcons = new List<PageHeadingIcon>
        {
            new("\uE1D1", false)
        };
    }

    public override void Build()
    {
        var contentStack = new ContentStack
        {
            new ContentBlock("Theme Selection")
            {
                CustomFrame = new List<View>
                {
                    new ContentBlockLabel { Text = "You can use your device's theme setting, or manually override." },
                    new ContentBlockLine(),
                    new CollectionView {
                        ItemTemplate = new DataTemplate(() =>
                        {
                            // Row bindings use two sources: Text and Selected come from the row's
                            // own item, while the tap command comes from the page's view model and
                            // receives the item itself ("." binds the whole binding context) as
                            // its parameter.
                            return new ContentStack {
                                new RadioButtonGrid()
                                    .Bind(BaseGrid.LabelTextProperty, "Text")
                                    .Bind(RadioButtonGrid.CheckVisibleProperty, "Selected")
                                    .Bind(BaseGrid.TapCommandProperty, "THCTappedCmd", source: ViewModel)
                                    .Bind(BaseGrid.TapCommandParamProperty, ".")
                            }.Paddings(10,0,0,0).FillExpandVertical();
                        })
                    }
                    .Bind(ItemsView.ItemsSourceProperty, "THCCollection", source: ViewModel)
                    .Bind(VisualElement.HeightRequestProperty, "THCCollectionHeight", source: ViewModel),
                    new ContentBlockLine(),
                    new ContentBlockLabel().Bind(Label.TextProperty, "THCMessage", source: ViewModel),
                    new ContentBlockEndSpacer()
                }
            }
        };

        InnerContent = contentStack;
    }
}
