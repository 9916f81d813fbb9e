/*
 * Shows a popup for choosing one unit from a list of radio-button rows. The constructor passes its
 * arguments through a static helper, which stores them on the view model before handing it to the
 * base popup. Build then adds a header and a list whose items, height and taps are all bound to
 * that view model, and sets a single cancel button bound to its CancelCmd.
 */
using LiveSharp;
using Cyvirex.Templates.Buttons.PopupButtons;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Grids.RadioButtonGrids;
using Cyvirex.Templates.Labels.Popup;
using Cyvirex.Templates.Popups.PopupBases;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Essentials;
using Xamarin.Forms;

using Constants;
using static Constants.AppColorResources;
using Enums;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;


namespace Views.Menu.UnitsPopups
{
    public class UnitsPopup : PopupBase<UnitsPopupViewModel>
    {
        /// <summary>
        /// Filled by Assign inside Build, so it stays null until Build has run.
        /// </summary>
        internal CollectionView _unitsCollectionView;

        /// <summary>
        /// A base-constructor argument can only call static members, so GetViewModel runs here and
        /// the view model is already configured when the base constructor receives it.
        /// </summary>
        public UnitsPopup(UnitsPopupViewModel vm, Type unit, EquationArea equationArea, int originallySelectedUnitId)
            : base(GetViewModel(vm, unit, equationArea, originallySelectedUnitId))
        {
        }

        public override void Build() {
            // The header margin is left 10, top 4 on Android and left 0, top 10 elsewhere. In each
            // row, the "." binding passes the whole item to UnitTappedCmd, and the list height
            // follows UnitsCollectionHeight.
            this.ContentStack.AddRows(
                new PopupHeaderLabel("Select unit").Margins(left: _isAndroid ? 10 : 0, top: _isAndroid ? 4 : 10),
                
                new CollectionView {
                    ItemTemplate =
                        new DataTemplate(()=> new ContentStack {
                            new RadioButtonGrid()
                                .Bind(BaseGrid.LabelTextProperty,       "Text")
                                .Bind(RadioButtonGrid.CheckVisibleProperty, "Selected")
                                // Bind Tap event of each grid item into current control Tapped event 
                                // because binding of CollectionView.ItemTappedCommand doesn't work by Xamarin.CommunityToolkit.Markup
                                // same issue on iOS
                                .Bind(BaseGrid.TapCommandProperty,      nameof(UnitsPopupViewModel.UnitTappedCmd),  source:ViewModel)
                                .Bind(BaseGrid.TapCommandParamProperty, "."),
                        }),
                }
                .Bind(CollectionView.ItemsSourceProperty, nameof(UnitsPopupViewModel.UnitsCollection),  source: ViewModel)
                .Bind(VisualElement.HeightRequestProperty, nameof(UnitsPopupViewModel.UnitsCollectionHeight), source: ViewModel)
                .Assign(out _unitsCollectionView)
            );

            ////// Bottom Buttons ///////
            BottomButtons = new List<PopupButton>
            {
                new PopupCancelButton().Bind(PopupButton.TapCommandProperty, nameof(ViewModel.CancelCmd), source: ViewModel)
                .DynamicResource(PopupButton.FrameButtonTextColorProperty, PopupBottomBtnsTextColor)
            };
        }

        #region Statics
        /// <summary>
        /// Sets the fields on the same instance it was given and returns that instance, not a new
        /// view model.
        /// </summary>
        static
        UnitsPopupViewModel GetViewModel(UnitsPopupViewModel vm, Type unit, EquationArea equationArea, int originallySelectedUnitId) {
            vm._unit = unit;
            vm._equationArea = equationArea;
            vm.OriginallySelectedUnitId = originallySelectedUnitId;

            return vm;
        }
        #endregion
    }
}
