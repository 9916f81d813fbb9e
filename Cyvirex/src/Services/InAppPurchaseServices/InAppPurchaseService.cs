/*
 * Keeps a user's in-app purchases in step between a remote HTTP API and a local database table.
 * Each network method first reads NetworkAccess and gives up with false or an empty list when it
 * is None or Unknown. Every request carries one shared cancellation token, which
 * OnConnectivityChanged cancels when the connection drops. SyncRemoteInAppPurchaseDatabase pairs
 * local and remote rows by purchase token, posting local-only rows through BuyInAppPurchaseForUser
 * and inserting remote-only rows locally. SyncLocalInAppPurchaseDatabase instead replaces the
 * local table with the remote list, and CleanPurchasedInAppPurchases folds remote rows into one
 * per product with a quantity; both take names and descriptions from the for-sale catalog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;
using Cyvirex.Constants;
using Cyvirex.Enums;
using Cyvirex.Models;
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Tables.DB1;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Cyvirex.Services.InAppPurchaseServices;

public class InAppPurchaseService : IDisposable
{
    private readonly IConnectivity _connectivity;
    private readonly Database1Service _database1Service;
    
    /// <summary>
    /// Token of _cancellationTokenSource, passed to every HTTP call so that losing the connection
    /// can abort requests still in flight.
    /// </summary>
    private readonly CancellationToken _cancellationToken;
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly HttpClient _httpClient;
    
    public InAppPurchaseService(IConnectivity connectivity, Database1Service database1Service, HttpClient httpClient)
    {
        _connectivity = connectivity;
        _database1Service = database1Service;
        // The handler stays attached until Dispose removes it.
        _connectivity.ConnectivityChanged += OnConnectivityChanged;
        _cancellationTokenSource = new CancellationTokenSource();
        _cancellationToken = _cancellationTokenSource.Token;
        _httpClient = httpClient;
    }

    public async Task<bool> BuyInAppPurchaseForUser(InAppBilling inAppBilling)
    {
        var access = _connectivity.NetworkAccess;

        if (access == NetworkAccess.None || access == NetworkAccess.Unknown)
        {
            return false;
        }

        // The purchase is sent as UTF-8 JSON with camel-case property names.
        var itemJson = new StringContent(
            JsonConvert.SerializeObject(inAppBilling, new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() }), Encoding.UTF8,
            "application/json");
        // The relative path resolves against the injected client's BaseAddress, and a cancelled
        // token makes the call throw instead of returning false.
        using var response = await _httpClient.PostAsync("/api/BuyIAPForUser?code=" + Azure.BuyInAppPurchaseForUserApiKey, itemJson, _cancellationToken).ConfigureAwait(false);
        return response.IsSuccessStatusCode;
    }

    public async Task<bool> ConsumeInAppPurchaseForUser(string obfuscatedAccountId, string productId)
    {
        var network = _connectivity.NetworkAccess;

        if (network == NetworkAccess.None || network == NetworkAccess.Unknown)
        {
            return false;
        }
        
        using var response =
            await _httpClient.DeleteAsync(
                "/api/ConsumeIAPForUser?code=" + Azure.ConsumeInAppPurchaseForUserKey + "&obfuscatedAccountId=" + obfuscatedAccountId + "&productId=" + productId,
                _cancellationToken);

        return response.IsSuccessStatusCode;
    }
    
    public void Dispose()
    {
        _cancellationTokenSource?.Dispose();
        // Unhooking matters because the event source holds a reference to this handler, which
        // keeps the instance reachable until it is removed.
        _connectivity.ConnectivityChanged -= OnConnectivityChanged;
    }
    
    public async Task<IEnumerable<InAppBilling>> GetPurchasedInAppPurchasesForUser(string obfuscatedAccountId)
    {
        var access = _connectivity.NetworkAccess;

        if (access == NetworkAccess.None || access == NetworkAccess.Unknown)
        {
            return Enumerable.Empty<InAppBilling>();
        }

        // ResponseHeadersRead lets the call return once the headers arrive, so the body below is
        // read as a stream rather than buffered first.
        using var response =
            await _httpClient.GetAsync(
                "/api/GetPurchasedIAPsForUser?code=" +
                Azure.GetPurchasedInAppPurchasesForUserKey +
                "&obfuscatedAccountId=" +
                obfuscatedAccountId,
            HttpCompletionOption.ResponseHeadersRead,
                _cancellationToken).ConfigureAwait(false);
        
        // A failed status yields an empty list, the same as being offline, so callers cannot tell
        // the two cases apart.
        if (!response.IsSuccessStatusCode)
        {
            return Enumerable.Empty<InAppBilling>();
        }

        using var streamReader = new StreamReader(await response.Content.ReadAsStreamAsync().ConfigureAwait(false));
        using var jsonTextReader = new JsonTextReader(streamReader);
        return new JsonSerializer().Deserialize<IEnumerable<InAppBilling>>(jsonTextReader);
    }
    
    private void OnConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
    {
        var access = e.NetworkAccess;
        
        if (access == NetworkAccess.None || access == NetworkAccess.Unknown)
        {
            // Cancels the shared source that every request above passes along.
            _cancellationTokenSource?.Cancel();
        }
    }

    public void SyncLocalInAppPurchaseDatabase(IEnumerable<InAppBilling> remotePurchasedIaps,
        IEnumerable<InAppBillingProduct> forSaleIaps)
    {
        // A null or empty remote list returns before DeleteAll, so an empty remote result never
        // clears the local table.
        if (remotePurchasedIaps == null || !remotePurchasedIaps.Any())
        {
            return;
        }

        _database1Service.DeleteAll<InAppBilling>();

        foreach (var iap in remotePurchasedIaps)
        {
            // Name and description come from the catalog entry with the same ProductId; First
            // throws InvalidOperationException if a purchased product is not in forSaleIaps.
            _database1Service.Insert(new InAppBilling
            {
                InAppBillingId = iap.InAppBillingId,
                IsConsumed = iap.IsConsumed,
                ObfuscatedAccountId = iap.ObfuscatedAccountId,
                ProductDescription = forSaleIaps.First(x => x.ProductId == iap.ProductId).Description,
                ProductId = iap.ProductId,
                ProductName = forSaleIaps.First(x => x.ProductId == iap.ProductId).Name,
                ProductType = iap.ProductType,
                PurchaseToken = iap.PurchaseToken,
                Quantity = iap.Quantity
            });
        }
    }

    public async Task SyncRemoteInAppPurchaseDatabase(string obfuscatedAccountId)
    {
        var localIapDb = _database1Service.Find<InAppBilling>();
        var remoteIapDb = await GetPurchasedInAppPurchasesForUser(obfuscatedAccountId);
        // Two rows are the same purchase when their purchase tokens match.
        var iapOnlyInLocalDb = localIapDb.ExceptBy(remoteIapDb.Select(x => x.PurchaseToken), x => x.PurchaseToken).ToList();
        // ExceptBy keeps each key once, so with local tokens A and B and remote tokens B and C, A
        // is posted and C is inserted locally.
        var iapOnlyInRemoteDb = remoteIapDb.ExceptBy(localIapDb.Select(x => x.PurchaseToken), x => x.PurchaseToken).ToList();

        // Each side gets what only the other holds. Offline nothing is read or posted, so nothing changes.
        foreach (var iap in iapOnlyInLocalDb)
        {
            // Posts run one after another, and the returned bool is not checked.
            await BuyInAppPurchaseForUser(iap);
        }

        foreach (var iap in iapOnlyInRemoteDb)
        {
            // Rows are inserted as deserialized, without the catalog name and description that
            // SyncLocalInAppPurchaseDatabase adds.
            _database1Service.Insert(iap);
        }
    }

    public IEnumerable<InAppBilling> CleanPurchasedInAppPurchases(IEnumerable<InAppBilling> remotePurchasedIaps, IEnumerable<InAppBillingProduct> forSaleIaps)
    {
        if (remotePurchasedIaps == null || !remotePurchasedIaps.Any())
        {
            return Enumerable.Empty<InAppBilling>();
        }

        // Ordering and then grouping by ProductId keeps the first row of each product in input
        // order; these are the input's own objects, and the loop below edits them in place.
        var newValues = remotePurchasedIaps.OrderBy(b => b.ProductId).GroupBy(b => b.ProductId).Select(b => b.FirstOrDefault());
        
        foreach (var iap in newValues)
        {
            // As in SyncLocalInAppPurchaseDatabase, First throws if the product is missing from
            // the catalog.
            iap.ProductDescription = forSaleIaps.First(x => x.ProductId == iap.ProductId).Description;
            iap.ProductName = forSaleIaps.First(x => x.ProductId == iap.ProductId).Name;
            
            // A ProductId containing "noncons" gets Quantity 0, and any other gets the count of
            // its unconsumed rows, so rows for one product flagged unconsumed, unconsumed and
            // consumed give 2.
            if (iap.ProductId.Contains("noncons"))
            {
                iap.Quantity = 0;    
            }
            else
            {
                iap.Quantity = remotePurchasedIaps.Count(x => !x.IsConsumed && !x.ProductId.Contains("noncons") && x.ProductId == iap.ProductId);   
            }
        }

        return newValues;
    }
}
