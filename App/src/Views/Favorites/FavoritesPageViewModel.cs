using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using UnitsNet.Units;
using Newtonsoft.Json;
using Services.AppConfigServices;
using Cyvirex.Constants;
using Cyvirex.Helpers.Command;
using Cyvirex.Templates.Contents;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Lines;
using Cyvirex.Templates.Grids.ArrowGrids;
using Cyvirex.Templates.Pages.Base;
using Cyvirex.ViewModels.Base;
using Xamarin.Forms;
using Enums;
using Views.ArithmeticCalculator;
using Views.Menu.BMI;
using Views.Menu.UnitConverters;
using Views.Menu.Age;
using Views.Menu.Discount;
using Views.Menu.Interest;
using Views.Menu.SplitBill;
using Views.Settings;
using MenuItem = Enums.MenuItem;

namespace Views.Favorites
{
    public class FavoritesPageViewModel : BaseViewModel
    {
        #region Dependency Services

        readonly AppConfigService _appConfigService;

        #endregion

        #region Fields

        /// <summary>
        /// These are the views of the favorites list. GenerateFavoriteMenuItems writes the list
        /// straight to the page's content block rather than through this field.
        /// </summary>
        List<View> _favoriteItems;
        string _searchQuery;

        #endregion

        #region FavoritesPageViewModel Constructor Methods

        /// <summary>
        /// ClearSearchCmd rebuilds the list instead of un-hiding views, which is what restores
        /// items hidden by an earlier search.
        /// </summary>
        public FavoritesPageViewModel(AppConfigService appConfigService)
        {
            // Injected Services
            _appConfigService = appConfigService;

            // View Model Commands
            ClearSearchCmd = new Command(GenerateFavoriteMenuItems);
            SearchItemCmd = new Command(SearchItem);
        }

        #endregion

        #region Search Methods

        /// <summary>
        /// Rebuilds the favorites list from the JSON stored in FavoriteCalculators. Because the
        /// JSON is read into a HashSet, a saved item that appears twice is listed once. Every grid
        /// except the last is followed by a ContentBlockLine with the same ClassId, so search can
        /// hide the pair. The last grid, or a single grid, is followed by a ContentBlockEndSpacer.
        /// With no favorites, a note label is the only view. Nothing is built unless the current
        /// view is the FavoritesPage.
        /// </summary>
        void GenerateFavoriteMenuItems()
        {
            // Get all menu item grids
            var arrowGridsEnumerable = JsonConvert.DeserializeObject<HashSet<MenuItem>>(_appConfigService.FavoriteCalculators).Select(menuItem => new ArrowGrid
            {
                ClassId = GetFavoriteItemName(menuItem),
                IconText = GetFavoriteItemIcon(menuItem),
                IconBackgroundColor = GetFavoriteItemIconColor(menuItem),
                LabelText = GetFavoriteItemName(menuItem),
                TapCommand = GetFavoriteItemCategory(menuItem) switch
                {
                    CalculatorCategory.Converters => new AsyncSingleCommand(() => NavigationService.OpenPageAsync<UnitConvertersPage>(GetConverterUnitType(menuItem))),
                    CalculatorCategory.Calculators =>
                        menuItem switch
                        {
                            MenuItem.ArithmeticCalculator => new Command(() => NavigationService.OpenTab<ArithmeticCalculatorPage>()),
                            _ => new AsyncSingleCommand(() => OpenCalculatorPage(menuItem))
                        },
                    _ => throw new InvalidEnumArgumentException($"Unhandled value: {menuItem}")
                }
            });

            // Cast the shell page as the favorites page
            if (HeadingBase.CurrentView is not FavoritesPage favoritesPage) return;

            // Create empty custom frame list
            var customFrameList = new List<View>();

            // Verify the favorite item grid generator is filled with items
            if (arrowGridsEnumerable.Any())
            {
                // Count the generated arrow grids
                for (var i = 0; i < arrowGridsEnumerable.Count(); i++)
                {
                    // Add arrow grids to the custom frame list
                    customFrameList.Add(arrowGridsEnumerable.ElementAt(i));

                    // Verify if item count is 1 and add a content block end line afterwards. Otherwise, proceed
                    if (arrowGridsEnumerable.Count() == 1)
                        customFrameList.Add(new ContentBlockEndSpacer());
                    else customFrameList.Add(i < arrowGridsEnumerable.Count() - 1 ? new ContentBlockLine { ClassId = arrowGridsEnumerable.ElementAt(i).ClassId } : new ContentBlockEndSpacer());
                }
            }
            else customFrameList.Add(new ContentBlockLabel("There are no favorite calculator or converters at the moment"));

            // Assign custom frame list to favoritesContentBlock UI element
            favoritesPage._favoritesContentBlock.CustomFrame = customFrameList;
        }

        /// <summary>
        /// Hides every view whose ClassId does not contain the search text, ignoring case. End
        /// spacers are skipped, and separator lines carry their grid's name as ClassId, so a line
        /// hides together with its grid. Each search starts from a rebuilt list, so items hidden by
        /// the previous query come back. The no-favorites label has no ClassId and stays shown.
        /// </summary>
        void SearchItem()
        {
            GenerateFavoriteMenuItems();

            // Store the favorites page search content block views. We are going to hide some views as the user searches
            var customFrame = ((FavoritesPage)HeadingBase.CurrentView)._favoritesContentBlock.CustomFrame;

            // Filter the views that are not arrow grids and the searched items
            var searchElementEnumerable = customFrame.Where(e => e.GetType() != typeof(ContentBlockEndSpacer)).Where(e => e.ClassId?.Contains(SearchQuery, StringComparison.InvariantCultureIgnoreCase) == false);

            // Iterate search enumerable items
            foreach (var element in searchElementEnumerable)
            {
                // Hide view
                element.IsVisible = false;
            }

            // Filter the views to get the visible properties
            var searchViewSourceList = customFrame.Where(e => e.IsVisible);

            // Return if the filtered view does not have a content block line
            if (!searchViewSourceList.Any(e => e.GetType() == typeof(ContentBlockLine))) return;

            // Check if there is a content block line that is visible to ensure that the next element is an arrow grid
            if (searchViewSourceList.ElementAt(searchViewSourceList.Count() - 3) is ArrowGrid)
            {
                // Get the last content block line list and hide it
                searchViewSourceList.Last(e => e.GetType() == typeof(ContentBlockLine)).IsVisible = false;
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// The query is cleared before the rebuild so the freshly built list matches an empty
        /// search field. An empty query matches every ClassId.
        /// </summary>
        public override void OnAppearing()
        {
            // Reset the search query
            SearchQuery = string.Empty;

            // Generate the favorite items
            GenerateFavoriteMenuItems();
        }

        #endregion

        #region FavoritesPageViewModel Private Property Methods

        /// <summary>
        /// Runs only when a tile is tapped, so an unmapped calculator fails at tap time rather than
        /// when the list is built.
        /// </summary>
        async Task OpenCalculatorPage(MenuItem menuItem)
        {
            // Return the calculator based on the item clicked
            switch (menuItem)
            {
                case MenuItem.Discount:
                    await NavigationService.OpenPageAsync<DiscountPage>();
                    break;

                case MenuItem.Interest:
                    await NavigationService.OpenPageAsync<InterestPage>();
                    break;

                case MenuItem.SplitBill:
                    await NavigationService.OpenPageAsync<SplitBillPage>();
                    break;

                case MenuItem.BMI:
                    await NavigationService.OpenPageAsync<BodyMassIndexPage>();
                    break;

                case MenuItem.Age:
                    await NavigationService.OpenPageAsync<AgePage>();
                    break;

                default:
                    throw new InvalidEnumArgumentException($"Unhandled value: {menuItem}");
            }
        }

        /// <summary>
        /// Gives UnitConvertersPage the unit enum type that selects its converter. Time maps to
        /// DurationUnit and Data to InformationUnit, so the menu name and the unit type name can
        /// differ.
        /// </summary>
        Type GetConverterUnitType(MenuItem menuItem)
        {
            // Return the converter unit type based on the item clicked
            switch (menuItem)
            {
                case MenuItem.Mass:
                    return typeof(MassUnit);

                case MenuItem.Speed:
                    return typeof(SpeedUnit);

                case MenuItem.Temperature:
                    return typeof(TemperatureUnit);

                case MenuItem.Time:
                    return typeof(DurationUnit);

                case MenuItem.CurrencyConverter:
                    return typeof(CurrencyConverterUnit);

                case MenuItem.Area:
                    return typeof(AreaUnit);

                case MenuItem.Density:
                    return typeof(DensityUnit);

                case MenuItem.Length:
                    return typeof(LengthUnit);

                case MenuItem.Volume:
                    return typeof(VolumeUnit);

                case MenuItem.Acceleration:
                    return typeof(AccelerationUnit);

                case MenuItem.Bitrate:
                    return typeof(BitRateUnit);

                case MenuItem.Capacitance:
                    return typeof(CapacitanceUnit);

                case MenuItem.Data:
                    return typeof(InformationUnit);

                case MenuItem.ElectricCurrent:
                    return typeof(ElectricCurrentUnit);

                case MenuItem.Energy:
                    return typeof(EnergyUnit);

                case MenuItem.Entropy:
                    return typeof(EntropyUnit);

                case MenuItem.Force:
                    return typeof(ForceUnit);

                case MenuItem.NumberSystem:
                    return typeof(NumberSystemUnit);

                case MenuItem.Power:
                    return typeof(PowerUnit);

                case MenuItem.Pressure:
                    return typeof(PressureUnit);

                case MenuItem.Torque:
                    return typeof(TorqueUnit);

                default:
                    throw new InvalidEnumArgumentException($"Unhandled value: {menuItem}");
            }
        }

        /// <summary>
        /// Every value mapped here must also be handled by GetConverterUnitType or OpenCalculatorPage.
        /// Otherwise the tile is built without error, but its tap throws
        /// InvalidEnumArgumentException. ArithmeticCalculator is the one calculator that does not
        /// go through OpenCalculatorPage, because it opens as a tab.
        /// </summary>
        CalculatorCategory GetFavoriteItemCategory(MenuItem menuItem)
        {
            // Return type of the favorite item category
            return menuItem switch
            {
                MenuItem.ArithmeticCalculator or MenuItem.Discount or MenuItem.Interest or MenuItem.SplitBill or MenuItem.BMI or MenuItem.Age => CalculatorCategory.Calculators,
                MenuItem.Mass or MenuItem.Temperature or MenuItem.Speed or MenuItem.Time or MenuItem.CurrencyConverter or MenuItem.Area or MenuItem.Density or MenuItem.Length or MenuItem.Volume or MenuItem.Acceleration or MenuItem.Bitrate or MenuItem.Capacitance or MenuItem.Data or MenuItem.ElectricCurrent or MenuItem.Energy or MenuItem.Entropy or MenuItem.Force or MenuItem.NumberSystem or MenuItem.Power or MenuItem.Pressure or MenuItem.Torque => CalculatorCategory.Converters,
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {menuItem}")
            };
        }

        /// <summary>
        /// Several items share one icon, for example Speed, Pressure and Acceleration. Any new item
        /// needs its own arm here, or building the list throws.
        /// </summary>
        string GetFavoriteItemIcon(MenuItem menuItem)
        {
            // Return icon of the favorite item
            return menuItem switch
            {
                MenuItem.ArithmeticCalculator => "\uF1EC",
                MenuItem.Discount => "\uF02B",
                MenuItem.Interest => "\uE529",
                MenuItem.SplitBill => "\uE1F4",
                MenuItem.BMI => "\uF496",
                MenuItem.Age => "\uF1FD",
                MenuItem.Mass => "\uF5CD",
                MenuItem.Temperature => "\uF2C9",
                MenuItem.Speed or MenuItem.Pressure or MenuItem.Acceleration => "\uF625",
                MenuItem.Time => "\uF017",
                MenuItem.CurrencyConverter => "\uE528",
                MenuItem.Area or MenuItem.Density => "\uF1B2",
                MenuItem.Length => "\uF61C",
                MenuItem.Volume => "\uF6E1",
                MenuItem.Data or MenuItem.Bitrate => "\uE33B",
                MenuItem.Capacitance or MenuItem.ElectricCurrent or MenuItem.Energy or MenuItem.Power => "\uF0E7",
                MenuItem.Entropy => "\uE00C",
                MenuItem.Force => "\uF6F0",
                MenuItem.NumberSystem => "7",
                MenuItem.Torque => "\uE4BB",
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {menuItem}")
            };
        }

        /// <summary>
        /// Any new item needs a color arm here too, or building the whole list throws, not just
        /// that tile.
        /// </summary>
        Color GetFavoriteItemIconColor(MenuItem menuItem)
        {
            // Return icon color of the favorite item
            return menuItem switch
            {
                MenuItem.ArithmeticCalculator => BaseIconColors.Asphalt,
                MenuItem.Discount or MenuItem.Interest or MenuItem.SplitBill or MenuItem.CurrencyConverter => BaseIconColors.Green,
                MenuItem.BMI or MenuItem.Age => BaseIconColors.Pink,
                MenuItem.Mass or MenuItem.Temperature or MenuItem.Speed or MenuItem.Time => BaseIconColors.Blue3,
                MenuItem.Area or MenuItem.Density or MenuItem.Length or MenuItem.Volume or MenuItem.Acceleration or MenuItem.Bitrate or MenuItem.Capacitance or MenuItem.Data or MenuItem.ElectricCurrent or MenuItem.Energy or MenuItem.Entropy or MenuItem.Force or MenuItem.NumberSystem or MenuItem.Power or MenuItem.Pressure or MenuItem.Torque => BaseIconColors.Wisteria,
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {menuItem}")
            };
        }

        /// <summary>
        /// The returned name is both the label and the ClassId that SearchItem matches against.
        /// Renaming an item therefore changes which search texts find it. Items not listed here use
        /// their enum member name.
        /// </summary>
        string GetFavoriteItemName(MenuItem menuItem)
        {
            // Return name of the favorite item
            return menuItem switch
            {
                MenuItem.ArithmeticCalculator => "Arithmetic Calculator",
                MenuItem.SplitBill => "Split Bill",
                MenuItem.CurrencyConverter => "Currency Converter",
                MenuItem.ElectricCurrent => "Electric Current",
                MenuItem.NumberSystem => "Number System",
                _ => menuItem.ToString()
            };
        }

        #endregion

        #region FavoritesPageViewModel Public Property Methods

        public ICommand ClearSearchCmd { get; }

        public List<View> FavoriteItems
        {
            get => _favoriteItems;
            set
            {
                // For a List, Equals compares references, so assigning the same list instance
                // raises no notification, even if its contents changed.
                if (Equals(_favoriteItems, value)) return;
                _favoriteItems = value;
                OnPropertyChanged();
            }
        }

        public ICommand SearchItemCmd { get; }

        public string SearchQuery
        {
            set
            {
                // Setting the same text again, compared ordinally, raises no PropertyChanged.
                if (string.Equals(_searchQuery, value, StringComparison.Ordinal)) return;
                _searchQuery = value;
                OnPropertyChanged();
            }
            get => _searchQuery;
        }

        #endregion
    }
}
