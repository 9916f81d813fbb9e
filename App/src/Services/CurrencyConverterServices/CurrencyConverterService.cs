/*
 * Looks up the exchange multiplier between two currencies, first in the Akavache cache under a key
 * such as "USD-EUR". On a cache miss it raises OnFetchingCurrencyData with true. If the device has
 * internet access, it then downloads the rate as JSON and caches it until 09:00 the next local
 * day. Failed downloads and offline cases return a model with an error message and Multiplier 0,
 * and nothing is cached for them. Each miss path raises the event with false before it returns, so
 * a listener can show and then hide a loading state.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reactive.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Akavache;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.NavigationServices;
using Models;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;
using Xamarin.CommunityToolkit.Helpers;

namespace Services.CurrencyConverterServices
{
    public class CurrencyConverterService
    {
        private readonly IBlobCache _blobCache;        
        private readonly IConnectivity _connectivity;        
        private readonly CrashService _crashService;
        /// <summary>
        /// A weak event manager lets subscribers be collected even while the service still lives.
        /// </summary>
        private readonly WeakEventManager<bool> _currencyFetchWeakEventManager;
        private readonly HttpClient _httpClient;


        public CurrencyConverterService(IBlobCache blobCache, IConnectivity connectivity, CrashService crashService, HttpClient httpClient)
        {
            _blobCache = blobCache;
            _connectivity = connectivity;
            _crashService = crashService;
            // This runs in the constructor, so the field is always null here and ??= always
            // creates the manager.
            _currencyFetchWeakEventManager ??= new WeakEventManager<bool>();
            _httpClient = httpClient;
        }

        public event EventHandler<bool> OnFetchingCurrencyData
        {
            add => _currencyFetchWeakEventManager.AddEventHandler(value, nameof(OnFetchingCurrencyData));
            remove => _currencyFetchWeakEventManager.RemoveEventHandler(value, nameof(OnFetchingCurrencyData));
        }


        public async ValueTask<CurrencyConversionModel> CalculateCurrencyConversionRate(Enum fromCurrencyUnit, Enum toCurrencyUnit)
        {
            // The enum names form the key, so the pair USD→EUR is cached apart from EUR→USD.
            var currencyModelKey = $"{fromCurrencyUnit}-{toCurrencyUnit}";
            try
            {
                // Akavache's GetObject throws when the key is missing or expired, so the catch
                // block below handles a cache miss.
                return await _blobCache.GetObject<CurrencyConversionModel>(currencyModelKey);
            }
            catch (Exception)
            {
                _currencyFetchWeakEventManager.RaiseEvent(null, true, nameof(OnFetchingCurrencyData));
                // Only full or constrained internet access attempts a download; any other state
                // falls through to the offline result.
                if (_connectivity.NetworkAccess == NetworkAccess.Internet
                    || _connectivity.NetworkAccess == NetworkAccess.ConstrainedInternet)
                {
                    try
                    {
                        // The path is relative and lowercased, for example "usd/eur.min.json".
                        var uri = $"{fromCurrencyUnit}/{toCurrencyUnit}.min.json".ToLower();
                        // The response must contain a "date" and a property named after the
                        // lowercased target currency, for example "eur": 0.92; if either is
                        // missing, GetProperty throws into the catch below.
                        var json = (JsonElement) await _httpClient.GetFromJsonAsync<object>(uri).ConfigureAwait(false);

                        var currencyModel = new CurrencyConversionModel
                        {
                            Message = string.Format("Last update: {0:ddd, MMMM dd, yyyy}",
                                json.GetProperty("date").GetDateTime()),

                            Multiplier = json
                                .GetProperty($"{toCurrencyUnit}".ToLower()).GetDecimal()
                        };

                        // The entry expires at 09:00 on the next calendar day. A fetch at 22:00
                        // Monday lasts until Tuesday 09:00, while a fetch at 08:00 Tuesday lasts
                        // until Wednesday 09:00.
                        var nextDay = DateTime.Now.AddDays(1).Date;

                        var expiration =
                            DateTime.SpecifyKind(nextDay.AddHours(9), DateTimeKind.Unspecified);

                        await _blobCache.InsertObject(currencyModelKey, currencyModel, expiration);

                        _currencyFetchWeakEventManager.RaiseEvent(null, false, nameof(OnFetchingCurrencyData));

                        return currencyModel;
                    }
                    catch (Exception e)
                    {
                        // A failure in the download, the parsing or the cache insert is logged.
                        // Nothing is cached, so the next call tries again.
                        await _crashService.RegisterCrash(
                                $"{nameof(CurrencyConverterService)}.{nameof(CalculateCurrencyConversionRate)}()", e);

                        var currencyModel =
                            new CurrencyConversionModel()
                            {
                                Message =
                                    "There is a problem with your internet connection. Please try again later.",
                                Multiplier = 0
                            };

                        _currencyFetchWeakEventManager.RaiseEvent(null, false, nameof(OnFetchingCurrencyData));
                        return currencyModel;
                    }
                }

                // Offline result: it is returned without any network call.
                var noConnectionModel = new CurrencyConversionModel()
                {
                    Message = "There is a problem with your internet connection. Please try again later.",
                    Multiplier = 0
                };

                _currencyFetchWeakEventManager.RaiseEvent(null, false, nameof(OnFetchingCurrencyData));
                return noConnectionModel;
            }
        }
    }
}
