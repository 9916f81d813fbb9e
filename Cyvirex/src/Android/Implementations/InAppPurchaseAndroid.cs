/*
 * Wraps Google Play Billing and Google Identity sign-in. ConnectAsync builds the BillingClient
 * with a purchases listener. GetProductDetailsAsync, HandlePendingTransactions and PurchaseAsync
 * throw unless IsConnected is true. GetProductDetailsAsync caches ProductDetails in
 * _availableProducts, and both PurchaseAsync and GetPurchasedItemInfo look products up there, so
 * details must be fetched first. Purchases from the listener or from HandlePendingTransactions go
 * through VerifyPurchase, which acknowledges or consumes them and raises PurchaseCompleted on
 * success. After a service disconnect the class marks itself disconnected and reconnects if the
 * network is reachable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using Android.Gms.Auth.Api.Identity;
using Android.Gms.Tasks;
using Cyvirex.Constants;
using Cyvirex.Interfaces;
using Cyvirex.Models;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;
using AccountIdentifiers = Cyvirex.Models.AccountIdentifiers;
using Task = System.Threading.Tasks.Task;

namespace Cyvirex.Android.Implementations
{
    public class InAppPurchaseAndroid : IInAppPurchase
    {
        /// <summary>
        /// Filled only by a successful product details query and replaced on each one; it is null
        /// until then.
        /// </summary>
        private IList<ProductDetails> _availableProducts;
        private readonly IConnectivity _connectivity;
        private BillingClient _billingClient;
        private BillingClient.Builder _billingClientBuilder;

        private readonly WeakEventManager<InAppBillingPurchase> _onPurchaseCompleted;

        public InAppPurchaseAndroid(IConnectivity connectivity)
        {
            _connectivity = connectivity;
            _onPurchaseCompleted = new WeakEventManager<InAppBillingPurchase>();

        }

        #region IInAppPurchase implementation
        /// <summary>
        /// Set by ConnectAsync from the start-connection result and cleared by DisconnectAsync or a
        /// service disconnect. The billing calls check it before doing anything.
        /// </summary>
        public bool IsConnected { get; set; }

        public event EventHandler<InAppBillingPurchase> PurchaseCompleted
        {
            add => _onPurchaseCompleted.AddEventHandler(value);
            remove => _onPurchaseCompleted.RemoveEventHandler(value);
        }

        public async Task ConnectAsync()
        {
            _billingClientBuilder = BillingClient.NewBuilder(Platform.AppContext).EnablePendingPurchases();

            // Runs for every purchase update, including those started by PurchaseAsync. A non-OK
            // result or a null list is ignored, and purchases are verified one after another.
            _billingClientBuilder.SetListener(async (billingResult, purchases) =>
            {
                if (billingResult.ResponseCode == BillingResponseCode.Ok && purchases != null)
                {
                    foreach (var purchasedItem in purchases)
                    {
                        await VerifyPurchase(purchasedItem);
                    }
                }
            });

            _billingClient = _billingClientBuilder.Build();

            // The lambda is the disconnect handler. It clears IsConnected and may call
            // ConnectAsync again, which builds a new builder, listener and client.
            var startConnection = await _billingClient.StartConnectionAsync(async () =>
            {
                await OnBillingServiceDisconnected();
            });

            IsConnected = startConnection.ResponseCode == BillingResponseCode.Ok;
        }

        /// <summary>
        /// Disposes the builder, then ends and disposes the client. Afterwards the billing calls
        /// throw until ConnectAsync succeeds again.
        /// </summary>
        public Task DisconnectAsync()
        {
            try
            {
                _billingClientBuilder?.Dispose();
                _billingClientBuilder = null;

                _billingClient?.EndConnection();
                _billingClient?.Dispose();
                _billingClient = null;

                IsConnected = false;
            }
            catch (Exception)
            {
                throw;
            }

            return Task.CompletedTask;
        }

        public async Task<IEnumerable<InAppBillingProduct>> GetProductDetailsAsync(IEnumerable<string> productIds)
        {
            if (!IsConnected)
                throw new Exception("You are not connected to google play store");

            var productList = new List<QueryProductDetailsParams.Product>();
            // Every id is queried with the one-time in-app product type.
            foreach (string productID in productIds)
            {
                productList.Add(QueryProductDetailsParams.Product.NewBuilder().SetProductId(productID)
                    .SetProductType(BillingClient.ProductType.Inapp).Build());
            }
            // Throws FeatureNotSupportedException when Play lacks the product details feature. A
            // non-OK query result returns an empty sequence and leaves the cache as it was.
            if (_billingClient.IsFeatureSupported(BillingClient.FeatureType.ProductDetails).ResponseCode == BillingResponseCode.Ok)
            {
                var querry = await _billingClient.QueryProductDetailsAsync(QueryProductDetailsParams.NewBuilder().SetProductList(productList).Build());

                if (querry.Result.ResponseCode == BillingResponseCode.Ok)
                {

                    _availableProducts = querry.ProductDetails;

                    // The projection is lazy over the cached list, and LocalizedPrice comes from
                    // each product's one-time purchase offer.
                    return _availableProducts.Select(x => new InAppBillingProduct
                    {
                        Description = x.Description,
                        LocalizedPrice = x.GetOneTimePurchaseOfferDetails().FormattedPrice,
                        Name = x.Name,
                        ProductId = x.ProductId
                    });

                }

                return Enumerable.Empty<InAppBillingProduct>();
            }
            throw new FeatureNotSupportedException("Querying in-app purchases is not supported");
        }

        /// <summary>
        /// Picks up purchases completed while no listener ran. Only items in the Purchased state
        /// that are not yet acknowledged go to VerifyPurchase, and pending ones are left for a
        /// later call.
        /// </summary>
        public async Task HandlePendingTransactions()
        {
            if (!IsConnected)
                throw new Exception("You are not connected to google play store");

            var querry = await _billingClient.QueryPurchasesAsync(QueryPurchasesParams.NewBuilder().SetProductType(BillingClient.ProductType.Inapp).Build());

            if (querry.Result.ResponseCode == BillingResponseCode.Ok)
            {
                foreach (var purchase in querry.Purchases)
                {
                    if (purchase.PurchaseState == PurchaseState.Purchased)
                    {
                        if (!purchase.IsAcknowledged)
                        {
                            await VerifyPurchase(purchase);
                        }
                    }
                }
            }
        }

        public Task PurchaseAsync(string productId, string obfuscatedAccountId)
        {
            if (!IsConnected)
                throw new Exception("You are not connected to google play store");

            // The product must already be in the cache from GetProductDetailsAsync, since First
            // throws when no id matches. The returned task completes as soon as the flow is
            // launched; the purchase itself arrives later through the listener.
            var flowParams = BillingFlowParams.NewBuilder().SetProductDetailsParamsList(new List<BillingFlowParams.ProductDetailsParams>
            {
                BillingFlowParams.ProductDetailsParams.NewBuilder().SetProductDetails(_availableProducts.First(x=>x.ProductId == productId)).Build()
            }).SetObfuscatedAccountId(obfuscatedAccountId).Build();

            _billingClient.LaunchBillingFlow(Platform.CurrentActivity, flowParams);

            return Task.CompletedTask;
        }

        public void SignIn(string oauthServerClientId)
        {
            // Offers saved passwords or Google ID tokens for accounts already authorized for the
            // given server client id. Auto-select lets a single matching credential be picked
            // without a chooser.
            var signInRequest = BeginSignInRequest.InvokeBuilder()
                .SetPasswordRequestOptions(BeginSignInRequest.PasswordRequestOptions.InvokeBuilder()
                    .SetSupported(true)
                    .Build())
                .SetGoogleIdTokenRequestOptions(BeginSignInRequest.GoogleIdTokenRequestOptions.InvokeBuilder()
                    .SetSupported(true)
                     .SetServerClientId(oauthServerClientId)
                     .SetFilterByAuthorizedAccounts(true)
                    .Build())
                .SetAutoSelectEnabled(true)
                .Build();


            global::Android.App.Activity activity = Platform.CurrentActivity;
            GoogleSignInListeners listener = new GoogleSignInListeners();
            // Both listeners are tied to the activity, so they are removed when it stops.
            // GoogleSignInListeners handles either outcome.
            global::Android.Gms.Auth.Api.Identity.Identity.GetSignInClient(activity)
               .BeginSignIn(signInRequest)
               .AddOnSuccessListener(activity, listener)
               .AddOnFailureListener(activity, listener);
        }

        public void SignOut()
        {
            global::Android.Gms.Auth.Api.Identity.Identity.GetSignInClient(Platform.CurrentActivity).SignOut();
            // Broadcasts OnSignOut through MessagingCenter with a new throwaway sender, so only
            // subscribers that do not filter by sender type receive it.
            MessagingCenter.Send(new object(), "OnSignOut");
        }
        #endregion

        /// <summary>
        /// Maps a Play purchase to the app model using only its first product id. Name and
        /// description come from the cache, so that product must have been queried before.
        /// </summary>
        private InAppBillingPurchase GetPurchasedItemInfo(Purchase purchasedItem)
        {
            return new InAppBillingPurchase
            {
                AutoRenewing = purchasedItem.IsAutoRenewing,
                Description = _availableProducts.First(x => x.ProductId == purchasedItem.Products[0]).Description,
                DeveloperPayload = purchasedItem.DeveloperPayload,
                IsAcknowledged = purchasedItem.IsAcknowledged,
                Name = _availableProducts.First(x => x.ProductId == purchasedItem.Products[0]).Name,
                OrderId = purchasedItem.OrderId,
                OriginalJson = purchasedItem.OriginalJson,
                PackageName = purchasedItem.PackageName,
                ProductId = purchasedItem.Products[0],
                PurchaseTime = purchasedItem.PurchaseTime,
                PurchaseToken = purchasedItem.PurchaseToken,
                Quantity = purchasedItem.Quantity,
                Signature = purchasedItem.Signature,
                AccountIdentifiers = new AccountIdentifiers
                {
                    ObfuscatedAccountId = purchasedItem.AccountIdentifiers.ObfuscatedAccountId,
                    ObfuscatedProfileId = purchasedItem.AccountIdentifiers.ObfuscatedProfileId
                }
            };
        }

        private Task OnBillingServiceDisconnected() => OnBillingServiceDisconnected(_connectivity);

        /// <summary>
        /// The parameter shadows the field of the same name, and the parameterless overload passes
        /// that field in. With no network or an unknown state it only logs and stays disconnected.
        /// </summary>
        private Task OnBillingServiceDisconnected(IConnectivity _connectivity)
        {
            IsConnected = false;
            var networkAccess = _connectivity.NetworkAccess;
            if (networkAccess == NetworkAccess.Unknown || networkAccess == NetworkAccess.None)
            {
                System.Console.WriteLine("Couldn't reconnect to google play store because an active network is required");
                return Task.CompletedTask;
            }

            return ConnectAsync();
        }

        private async Task VerifyPurchase(Purchase purchasedItem)
        {
            // Any state other than Purchased, such as pending, throws here.
            if (purchasedItem.PurchaseState != PurchaseState.Purchased)
                throw new Exception($"An exception happened in VerifyPurchase method. PurchaseState: {purchasedItem.PurchaseState}");

            // Product ids containing "noncons" are non-consumable and are only acknowledged, once.
            // Every other id is consumed so it can be bought again. For example, premium_noncons
            // is acknowledged while coins_100 is consumed.
            if (purchasedItem.Products[0].Contains("noncons"))
            {
                if (purchasedItem.IsAcknowledged)
                    return;

                var acknowledgePurchase = await _billingClient.AcknowledgePurchaseAsync(AcknowledgePurchaseParams.NewBuilder().SetPurchaseToken(purchasedItem.PurchaseToken).Build());

                // PurchaseCompleted is raised only after Play confirms the acknowledgement.
                // Otherwise nothing is raised.
                if (acknowledgePurchase.ResponseCode == BillingResponseCode.Ok)
                {
                    _onPurchaseCompleted.RaiseEvent(null, GetPurchasedItemInfo(purchasedItem), nameof(PurchaseCompleted));
                }
            }
            else
            {
                //Consume
                var consumePurchase = await _billingClient.ConsumeAsync(ConsumeParams.NewBuilder().SetPurchaseToken(purchasedItem.PurchaseToken).Build());

                // As with acknowledgement, the event fires only when Play confirms the
                // consumption.
                if (consumePurchase.BillingResult.ResponseCode == BillingResponseCode.Ok)
                {
                    _onPurchaseCompleted.RaiseEvent(null, GetPurchasedItemInfo(purchasedItem), nameof(PurchaseCompleted));
                }
            }
        }
    }
    /// <summary>
    /// Receives the BeginSignIn outcome. On success it opens the account chooser under
    /// AccountChooserIntentRequestCode, so the chosen account returns to the activity's result
    /// handler with that request code. OnFailure takes no action.
    /// </summary>
    class GoogleSignInListeners : Java.Lang.Object, IOnSuccessListener, IOnFailureListener
    {


        public void OnFailure(Java.Lang.Exception e)
        {
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            var signInResult = result as BeginSignInResult;
            // The null and the three zeros mean no fill-in intent and no intent flag changes.
            Platform.CurrentActivity.StartIntentSenderForResult(signInResult.PendingIntent.IntentSender,
                InAppBillingConstants.AccountChooserIntentRequestCode,
                null,
                0,
                0, 0);
        }
    }
}
