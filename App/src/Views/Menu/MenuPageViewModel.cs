/*
 * Drives the menu page's search and navigation: SearchQuery and SearchItemCmd filter the eight
 * content blocks held by the current MenuPage, and the Open commands move to each calculator or
 * converter page. A search first makes every row and block visible again through
 * GenerateDefaultMenuItems. RemoveMenuItems then goes block by block, hiding rows whose ClassId
 * lacks the query text, hiding blocks left with a single visible child, and trimming a trailing
 * divider line. IsEmptyBlockVisible is raised when no block survives. Setting the query to blank,
 * which OnAppearing does, restores the full menu without running a search.
 */
using Cyvirex.DependencyInjection;
using Cyvirex.Helpers.Command;
using Cyvirex.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Views.ArithmeticCalculator;
using Views.Menu.Age;
using Views.Menu.BMI;
using Views.Menu.Discount;
using Views.Menu.Interest;
using Views.Menu.SplitBill;
using Views.Menu.UnitConverters;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using MenuItem = Enums.MenuItem;

namespace Views.Menu
{
    public class MenuPageViewModel : BaseViewModel
    {
        #region private methods

        /// <summary>
        /// Undoes an earlier filter on one block: every hidden child is made visible, then the
        /// block itself, so the block shows its full contents whatever query hid it.
        /// </summary>
        private void AddMenuItemToCollection(Cyvirex.Templates.Contents.ContentBlocks.ContentBlock menuItemCollection)
        {
            var menuItems = menuItemCollection.CustomFrame
                .Where(e => e.IsVisible == false);

            foreach (View item in menuItems)
            {
                item.IsVisible = true;
            }

            if (menuItemCollection.IsVisible == false)
            {
                menuItemCollection.IsVisible = true;
            }
        }

        private void GenerateDefaultMenuItems()
        {
            // The blocks are only reachable through the page currently shown; when that is not a
            // MenuPage, nothing is restored.
            if (Cyvirex.Templates.Pages.Base.HeadingBase.CurrentView is MenuPage menuPage)
            {
                var basicCalc = menuPage._basicCalculatorBlock;
                var financeCalc = menuPage._financeCalculatorBlock;
                var personalCalc = menuPage._personalCalculatorBlock;
                var commonConvert = menuPage._commonConverterBlock;
                var financeConvert = menuPage._financeConverterBlock;
                var measureConvert = menuPage._measurementConverterBlock;
                var physicsConvert = menuPage._physicsConverterBlock;
                var otherConvert = menuPage._otherConverterBlock;

                AddMenuItemToCollection(basicCalc);
                AddMenuItemToCollection(financeCalc);
                AddMenuItemToCollection(personalCalc);
                AddMenuItemToCollection(commonConvert);
                AddMenuItemToCollection(financeConvert);
                AddMenuItemToCollection(measureConvert);
                AddMenuItemToCollection(physicsConvert);
                AddMenuItemToCollection(otherConvert);
            }
        }

        /// <summary>
        /// Clearing goes through the setter, so a query left from an earlier visit also restores
        /// every row; if the query is already empty the setter returns early and nothing is
        /// re-shown.
        /// </summary>
        public override void OnAppearing()
        {
            SearchQuery = string.Empty;
        }

        /// <summary>
        /// An empty or blank query restores the full menu; a non-empty query is applied by
        /// SearchItemCmd.
        /// </summary>
        private void OnSearchQueryChanged()
        {
            if (!string.IsNullOrWhiteSpace(SearchQuery))
            {
                return;
            }

            // The empty-results block is hidden before the rows come back, so it is not left
            // showing over a restored menu.
            IsEmptyBlockVisible = false;
            GenerateDefaultMenuItems();
        }

        private void RemoveMenuItems(Cyvirex.Templates.Contents.ContentBlocks.ContentBlock menuItemCollection)
        {
            // End spacers are excluded, so a query never hides them; after the reset in SearchItem
            // each block's spacer stays visible.
            var menuItems = menuItemCollection.CustomFrame.Where(e => e.GetType() != typeof(Cyvirex.Templates.Contents.ContentBlockEndSpacer));

            // Matching is a case-insensitive substring test on ClassId: a query of "dis" keeps a
            // row whose ClassId is "Discount" and hides rows without that text.
            var removeItems = menuItems.Where(e => e.ClassId.Contains(SearchQuery, StringComparison.InvariantCultureIgnoreCase) == false);

            foreach (View item in removeItems)
            {
                item.IsVisible = false;
            }

            // The query is deferred, so each later use re-reads IsVisible and sees the rows just
            // hidden.
            var menuItemsVisible = menuItemCollection.CustomFrame
                .Where(e => e.IsVisible);

            // When only one visible child remains, as when the spacer alone survives, the whole
            // block is hidden; the children keep their own flags.
            if (menuItemsVisible.Where(e => e.IsVisible).Count() == 1)
            {
                menuItemCollection.IsVisible = false;
            }

            // Blocks with no visible divider line need no trimming.
            if (menuItemsVisible.Any(e => e.GetType() == typeof(Cyvirex.Templates.Lines.ContentBlockLine)) == false)
            {
                return;
            }

            // The element third from the end of the visible children decides the trim: if the
            // visible children end grid, line, spacer, Count() - 3 picks the ArrowGrid and the
            // last visible ContentBlockLine is hidden.
            if (menuItemsVisible.ElementAt(menuItemsVisible.Count() - 3) is Cyvirex.Templates.Grids.ArrowGrids.ArrowGrid grid)
            {
                var blockLine = menuItemsVisible
                    .Last(e => e.GetType() == typeof(Cyvirex.Templates.Lines.ContentBlockLine));
                blockLine.IsVisible = false;
            }
        }

        /// <summary>
        /// Assumes the current view is the MenuPage, since it casts directly instead of testing the
        /// type.
        /// </summary>
        private void SearchItem()
        {
            var menuPage = (MenuPage)Cyvirex.Templates.Pages.Base.HeadingBase.CurrentView!;

            // Each search starts from the full menu, so rows hidden by the previous query return.
            IsEmptyBlockVisible = false;
            GenerateDefaultMenuItems();

            var basicCalc = menuPage._basicCalculatorBlock;
            var financeCalc = menuPage._financeCalculatorBlock;
            var personalCalc = menuPage._personalCalculatorBlock;
            var commonConvert = menuPage._commonConverterBlock;
            var financeConvert = menuPage._financeConverterBlock;
            var measureConvert = menuPage._measurementConverterBlock;
            var physicsConvert = menuPage._physicsConverterBlock;
            var otherConvert = menuPage._otherConverterBlock;

            RemoveMenuItems(basicCalc);
            RemoveMenuItems(financeCalc);
            RemoveMenuItems(personalCalc);
            RemoveMenuItems(commonConvert);
            RemoveMenuItems(financeConvert);
            RemoveMenuItems(measureConvert);
            RemoveMenuItems(physicsConvert);
            RemoveMenuItems(otherConvert);

            // The empty-results block is shown only when all blocks are hidden.
            if (basicCalc.IsVisible == false &&
                financeCalc.IsVisible == false &&
                personalCalc.IsVisible == false &&
                commonConvert.IsVisible == false &&
                commonConvert.IsVisible == false &&
                financeConvert.IsVisible == false &&
                measureConvert.IsVisible == false &&
                physicsConvert.IsVisible == false &&
                otherConvert.IsVisible == false)
            {
                IsEmptyBlockVisible = true;
            }
        }

        #endregion private methods

        #region commands

        public ICommand ClearSearchCmd { get; }

        public IAsyncCommand OpenAgeCalcCmd { get; }

        public ICommand OpenArithmeticCalcCmd { get; }

        public IAsyncCommand OpenBMICalcCmd { get; }

        public IAsyncCommand OpenDiscountCalcCmd { get; }

        public IAsyncCommand OpenInterestCalcCmd { get; }

        public IAsyncCommand OpenSplitBillCalcCmd { get; }

        public IAsyncCommand<Type> OpenUnitConverterCmd { get; }

        public ICommand SearchItemCmd { get; }

        /// <summary>
        /// A new value runs OnSearchQueryChanged before bindings are notified; an ordinally equal
        /// value is ignored, so neither happens.
        /// </summary>
        public string SearchQuery
        {
            get => _searchQuery;

            set
            {
                if (string.Equals(_searchQuery, value, StringComparison.Ordinal))
                {
                    return;
                }

                _searchQuery = value;
                OnSearchQueryChanged();
                OnPropertyChanged(nameof(SearchQuery));
            }
        }

        /// <summary>
        /// Bound to the empty-results block; SearchItem sets it when every block ends hidden, and
        /// each reset clears it.
        /// </summary>
        public bool IsEmptyBlockVisible
        {
            get => _isEmptyBlockVisible;

            set
            {
                if (_isEmptyBlockVisible == value)
                {
                    return;
                }

                _isEmptyBlockVisible = value;
                OnPropertyChanged(nameof(IsEmptyBlockVisible));
            }
        }

        #endregion commands

        #region constructor

        public MenuPageViewModel()
        {
            // Clearing reuses OnSearchQueryChanged, so it restores the menu only once SearchQuery
            // is blank.
            ClearSearchCmd = new Command(OnSearchQueryChanged);

            OpenAgeCalcCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<AgePage>());

            // The arithmetic calculator opens as a tab through OpenTab rather than as a pushed
            // page, so this is a plain synchronous Command.
            OpenArithmeticCalcCmd = new Command(() => NavigationService.OpenTab<ArithmeticCalculatorPage>());

            OpenBMICalcCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<BodyMassIndexPage>());

            OpenDiscountCalcCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<DiscountPage>());

            OpenInterestCalcCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<InterestPage>());

            OpenSplitBillCalcCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<SplitBillPage>());

            // The converter Type given as the command parameter is passed on to
            // UnitConvertersPage.
            OpenUnitConverterCmd = new AsyncSingleCommand<Type>(type => NavigationService.OpenPageAsync<UnitConvertersPage>(type));

            // Filtering happens only when this command runs; changing the text alone acts only on
            // blank queries.
            SearchItemCmd = new Command(SearchItem);
        }

        #endregion constructor

        #region props backing

        private IEnumerable<MenuItem> _allMenuItems;
        private IEnumerable<MenuItem> _basicCalculator;
        private IEnumerable<MenuItem> _commonConverters;
        private IEnumerable<MenuItem> _financeCalculators;
        private IEnumerable<MenuItem> _financeConverters;
        private IEnumerable<MenuItem> _measurementConverters;
        private IEnumerable<MenuItem> _otherConverters;
        private IEnumerable<MenuItem> _personalCalculators;
        private IEnumerable<MenuItem> _physicsConverters;
        private string _searchQuery;
        private bool _isEmptyBlockVisible;

        #endregion props backing
    }
}
