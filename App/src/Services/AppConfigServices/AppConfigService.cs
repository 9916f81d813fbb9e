/*
 * Keeps three app settings (decimal places shown, favorite calculators and locale) as one JSON
 * string in a single AppConfig row of the second database. Init loads that row, creating it with
 * defaults if it is missing, and then copies the values into the setting properties. Each setter
 * that receives a changed value rewrites the row through UpdateAppConfig and then raises a
 * property change. The favorites are themselves a JSON-serialized set of MenuItem nested inside
 * the outer JSON. Init must run before ManipulateFavoriteCalculators, which deserializes
 * FavoriteCalculators.
 */
using System.Collections.Generic;
using Enums;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.BaseDbServices;
using Newtonsoft.Json;
using Tables.DB2;

namespace Services.AppConfigServices
{
    public class AppConfigService : BaseConfigService
    {
        private readonly Database2Service _database2Service;
        private AppConfig _appConfig;
        private int _decimalPlacesShown;
        private string _favoriteCalculators;

        private string _selectedLocale;

        public AppConfigService(Database1Service database1Service, Database2Service database2Service) : base(
            database1Service)
        {
            _database2Service = database2Service;
        }

        private AppConfig GetAppConfig()
        {
            // The first call queries the database and later calls reuse the cached row; a null
            // result is queried again on the next call, because ??= only assigns over null.
            _appConfig ??= _database2Service.FindSingle<AppConfig>();
            return _appConfig;
        }

        public void Init()
        {
            _appConfig = GetAppConfig();

            if (_appConfig == null)
            {
                // Defaults are 2 decimal places, an empty favorites set serialized to its own JSON
                // string, and the "en-US" locale.
                _appConfig = new AppConfig
                {
                    SerializedAppConfig = JsonConvert.SerializeObject(new
                    {
                        DecimalPlacesShown = 2,
                        FavoriteCalculators = JsonConvert.SerializeObject(new HashSet<MenuItem>()),
                        SelectedLocale = "en-US"
                    })
                };
                _database2Service.Insert(_appConfig);
            }

            var storedConfig =
                JsonConvert.DeserializeObject<AppConfigService>(_appConfig.SerializedAppConfig);

            // _appConfig is already set at this point, so each changed value here also writes the
            // row back through UpdateAppConfig.
            DecimalPlacesShown = storedConfig.DecimalPlacesShown;
            FavoriteCalculators = storedConfig.FavoriteCalculators;
            SelectedLocale = storedConfig.SelectedLocale;
        }

        /// <summary>
        /// With checkIfFavorite set, it only reports membership and leaves the set unchanged.
        /// Otherwise it toggles the item: from {A}, toggling A leaves {} and returns false, while
        /// toggling B gives {A, B} and returns true. Reassigning FavoriteCalculators then persists
        /// the new set.
        /// </summary>
        public bool ManipulateFavoriteCalculators(MenuItem menuItem, bool checkIfFavorite = false)
        {
            var calculators =
                JsonConvert.DeserializeObject<HashSet<MenuItem>>(FavoriteCalculators);

            if (checkIfFavorite) return calculators.Contains(menuItem);

            bool? isFavorite;

            if (calculators.Contains(menuItem))
            {
                calculators.Remove(menuItem);
                isFavorite = false;
            }
            else
            {
                // Add returns true here, because the item was just found to be absent.
                isFavorite = calculators.Add(menuItem);
            }

            FavoriteCalculators = JsonConvert.SerializeObject(calculators);
            return isFavorite.Value;
        }

        /// <summary>
        /// Writes a new AppConfig that carries the existing id, so the stored row is overwritten.
        /// Until Init has loaded or created the row, _appConfig is null and only the base update
        /// runs.
        /// </summary>
        public override void UpdateAppConfig()
        {
            base.UpdateAppConfig();
            if (_appConfig != null)
                _database2Service.Database.Update(new AppConfig
                {
                    AppConfigId = _appConfig.AppConfigId,
                    SerializedAppConfig = JsonConvert.SerializeObject(new
                    {
                        DecimalPlacesShown,
                        FavoriteCalculators,
                        SelectedLocale
                    })
                });
        }

        #region Config Setting Properties

        public int DecimalPlacesShown
        {
            get => _decimalPlacesShown;
            set
            {
                // An unchanged value returns early, so nothing is written and no notification is
                // raised.
                if (_decimalPlacesShown == value)
                    return;
                _decimalPlacesShown = value;
                UpdateAppConfig();
                OnPropertyChanged();
            }
        }

        public string FavoriteCalculators
        {
            get => _favoriteCalculators;
            set
            {
                // Ordinal string comparison; a change is persisted before listeners are notified.
                if (string.Equals(_favoriteCalculators, value))
                    return;
                _favoriteCalculators = value;
                UpdateAppConfig();
                OnPropertyChanged();
            }
        }

        public string SelectedLocale
        {
            get => _selectedLocale;
            set
            {
                if (string.Equals(_selectedLocale, value))
                    return;
                _selectedLocale = value;
                UpdateAppConfig();
                OnPropertyChanged();
            }
        }

        #endregion
    }
}
