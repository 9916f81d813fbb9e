// Stands in for the Google Play Billing binding (Android.BillingClient.Api, with the binding's
// async additions). The phone's store offers this app nothing (unless a test offers a product) and
// it has bought nothing: purchase queries come back empty, and a purchase flow ends cancelled by
// the user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Stubs;

namespace Android.BillingClient.Api
{
    /// <summary>
    /// None of these three codes differs from its Play Billing counterpart, and a listener given
    /// UserCancelled here also gets a null purchase list, as Play Billing does.
    /// </summary>
    public enum BillingResponseCode
    {
        Ok = 0,
        UserCancelled = 1,
        ServiceDisconnected = -1,
    }

    public enum PurchaseState
    {
        UnspecifiedState = 0,
        Purchased = 1,
        Pending = 2,
    }

    public sealed class BillingResult : Java.Lang.Object
    {
        internal BillingResult(BillingResponseCode code) => ResponseCode = code;
        public BillingResponseCode ResponseCode { get; }
    }

    public class BillingClient : Java.Lang.Object
    {
        readonly Action<BillingResult, IList<Purchase>> _listener;
        bool _connected;

        BillingClient(Action<BillingResult, IList<Purchase>> listener) => _listener = listener;

        // Purchases the phone's account holds for this app.
        static readonly List<Purchase> Purchases = new List<Purchase>();

        // Products the store offers this app, by id.
        static readonly Dictionary<string, ProductDetails> Catalogue = new Dictionary<string, ProductDetails>();

        /// <summary>Not in the binding: a test offers a product in the store, as its console would. Nothing is bought.</summary>
        public static void Offer(string productId, string name, string description, string formattedPrice) =>
            Catalogue[productId] = new ProductDetails { ProductId = productId, Name = name, Description = description, Offer = new ProductDetails.OneTimePurchaseOfferDetails { FormattedPrice = formattedPrice } };

        /// <summary>
        /// The context is ignored; the Play Billing client binds to the store's service through it.
        /// </summary>
        public static Builder NewBuilder(Context context) => new Builder();

        /// <summary>
        /// Always reports Ok at once and never calls onDisconnected, whereas the Play Billing
        /// client connects to the store's service and can report a lost connection later.
        /// </summary>
        public Task<BillingResult> StartConnectionAsync(Action onDisconnected = null)
        {
            _connected = true;
            PhoneHost.Report("billing service connected");
            return Task.FromResult(new BillingResult(BillingResponseCode.Ok));
        }

        public void EndConnection()
        {
            if (!_connected) return;
            _connected = false;
            PhoneHost.Report("billing service disconnected");
        }

        BillingResult Result => new BillingResult(_connected ? BillingResponseCode.Ok : BillingResponseCode.ServiceDisconnected);

        /// <summary>
        /// Any feature string gives Ok while connected; the Play Billing client reports features it
        /// lacks as not supported.
        /// </summary>
        public BillingResult IsFeatureSupported(string feature) => Result;

        /// <summary>
        /// Only ids offered through Offer come back, and the product type set on each product is
        /// not checked, unlike the store, which also matches the type.
        /// </summary>
        public Task<QueryProductDetailsResult> QueryProductDetailsAsync(QueryProductDetailsParams @params) =>
            Task.FromResult(new QueryProductDetailsResult(Result, @params.Products.Where(p => Catalogue.ContainsKey(p.ProductId)).Select(p => Catalogue[p.ProductId]).ToList()));

        /// <summary>
        /// Nothing in this stub adds to Purchases, so the list comes back empty for every product
        /// type; the store returns what the account owns.
        /// </summary>
        public Task<QueryPurchasesResult> QueryPurchasesAsync(QueryPurchasesParams @params) =>
            Task.FromResult(new QueryPurchasesResult(Result, Purchases.Where(p => p.ProductType == @params.ProductType).ToList()));

        /// <summary>
        /// No purchase screen opens and the activity is ignored: every flow ends cancelled,
        /// reported to the listener on the main loop after this call returns Ok (or
        /// ServiceDisconnected after EndConnection).
        /// </summary>
        public BillingResult LaunchBillingFlow(Activity activity, BillingFlowParams @params)
        {
            PhoneHost.Report("billing flow: " + @params);
            PhoneHost.Report("billing flow ended: cancelled by the user");
            PhoneHost.Loop.BeginInvoke(() => _listener?.Invoke(new BillingResult(BillingResponseCode.UserCancelled), null));
            return Result;
        }

        /// <summary>
        /// The purchase is marked acknowledged even after EndConnection; the Play Billing client
        /// does nothing while disconnected, and here an unknown token gives UserCancelled.
        /// </summary>
        public Task<BillingResult> AcknowledgePurchaseAsync(AcknowledgePurchaseParams @params)
        {
            var purchase = Purchases.FirstOrDefault(p => p.PurchaseToken == @params.PurchaseToken);
            if (purchase != null) purchase.IsAcknowledged = true;
            return Task.FromResult(purchase == null ? new BillingResult(BillingResponseCode.UserCancelled) : Result);
        }

        /// <summary>
        /// As with acknowledging, the purchase is removed whether or not the client is connected.
        /// </summary>
        public Task<ConsumeResult> ConsumeAsync(ConsumeParams @params)
        {
            var removed = Purchases.RemoveAll(p => p.PurchaseToken == @params.PurchaseToken) > 0;
            return Task.FromResult(new ConsumeResult(removed ? Result : new BillingResult(BillingResponseCode.UserCancelled), @params.PurchaseToken));
        }

        public sealed class Builder : Java.Lang.Object
        {
            Action<BillingResult, IList<Purchase>> _listener;
            public Builder EnablePendingPurchases() => this;
            public void SetListener(Action<BillingResult, IList<Purchase>> listener) => _listener = listener;
            public BillingClient Build() => new BillingClient(_listener);
        }

        public static class FeatureType
        {
            public const string ProductDetails = "fff";
        }

        public static class ProductType
        {
            public const string Inapp = "inapp";
        }
    }

    public sealed class ProductDetails : Java.Lang.Object
    {
        public string Description { get; internal set; }
        public string Name { get; internal set; }
        public string ProductId { get; internal set; }
        internal OneTimePurchaseOfferDetails Offer;
        public OneTimePurchaseOfferDetails GetOneTimePurchaseOfferDetails() => Offer;

        public sealed class OneTimePurchaseOfferDetails : Java.Lang.Object
        {
            public string FormattedPrice { get; internal set; }
        }
    }

    public sealed class QueryProductDetailsParams : Java.Lang.Object
    {
        internal IList<Product> Products;
        public static Builder NewBuilder() => new Builder();

        public sealed class Builder : Java.Lang.Object
        {
            readonly QueryProductDetailsParams _params = new QueryProductDetailsParams();
            public Builder SetProductList(IList<Product> productList) { _params.Products = productList; return this; }
            public QueryProductDetailsParams Build() => _params;
        }

        public sealed class Product : Java.Lang.Object
        {
            internal string ProductId, ProductType;
            public static Builder NewBuilder() => new Builder();

            public sealed class Builder : Java.Lang.Object
            {
                readonly Product _product = new Product();
                public Builder SetProductId(string productId) { _product.ProductId = productId; return this; }
                public Builder SetProductType(string productType) { _product.ProductType = productType; return this; }
                public Product Build() => _product;
            }
        }
    }

    public sealed class QueryProductDetailsResult : Java.Lang.Object
    {
        internal QueryProductDetailsResult(BillingResult result, IList<ProductDetails> productDetails) => (Result, ProductDetails) = (result, productDetails);
        public BillingResult Result { get; }
        public IList<ProductDetails> ProductDetails { get; }
    }

    public sealed class QueryPurchasesParams : Java.Lang.Object
    {
        internal string ProductType;
        public static Builder NewBuilder() => new Builder();

        public sealed class Builder : Java.Lang.Object
        {
            readonly QueryPurchasesParams _params = new QueryPurchasesParams();
            public Builder SetProductType(string productType) { _params.ProductType = productType; return this; }
            public QueryPurchasesParams Build() => _params;
        }
    }

    public sealed class QueryPurchasesResult : Java.Lang.Object
    {
        internal QueryPurchasesResult(BillingResult result, IList<Purchase> purchases) => (Result, Purchases) = (result, purchases);
        public BillingResult Result { get; }
        public IList<Purchase> Purchases { get; }
    }

    public sealed class Purchase : Java.Lang.Object
    {
        internal string ProductType;
        public PurchaseState PurchaseState { get; internal set; }
        public bool IsAcknowledged { get; internal set; }
        public IList<string> Products { get; internal set; }
        public string PurchaseToken { get; internal set; }
        public bool IsAutoRenewing { get; internal set; }
        public string DeveloperPayload { get; internal set; }
        public string OrderId { get; internal set; }
        public string OriginalJson { get; internal set; }
        public string PackageName { get; internal set; }
        public long PurchaseTime { get; internal set; }
        public int Quantity { get; internal set; }
        public string Signature { get; internal set; }
        public AccountIdentifiers AccountIdentifiers { get; internal set; }
    }

    public sealed class AccountIdentifiers : Java.Lang.Object
    {
        public string ObfuscatedAccountId { get; internal set; }
        public string ObfuscatedProfileId { get; internal set; }
    }

    public sealed class BillingFlowParams : Java.Lang.Object
    {
        IList<ProductDetailsParams> _products;
        string _obfuscatedAccountId;
        public static Builder NewBuilder() => new Builder();

        public override string ToString() =>
            string.Join(", ", _products.Select(p => p.Details.ProductId)) + " for account " + _obfuscatedAccountId;

        public sealed class Builder : Java.Lang.Object
        {
            readonly BillingFlowParams _params = new BillingFlowParams();
            public Builder SetProductDetailsParamsList(IList<ProductDetailsParams> productDetailsParamsList) { _params._products = productDetailsParamsList; return this; }
            public Builder SetObfuscatedAccountId(string obfuscatedAccountId) { _params._obfuscatedAccountId = obfuscatedAccountId; return this; }
            public BillingFlowParams Build() => _params;
        }

        public sealed class ProductDetailsParams : Java.Lang.Object
        {
            internal ProductDetails Details;
            public static Builder NewBuilder() => new Builder();

            public sealed class Builder : Java.Lang.Object
            {
                readonly ProductDetailsParams _params = new ProductDetailsParams();
                public Builder SetProductDetails(ProductDetails productDetails) { _params.Details = productDetails; return this; }
                public ProductDetailsParams Build() => _params;
            }
        }
    }

    public sealed class AcknowledgePurchaseParams : Java.Lang.Object
    {
        internal string PurchaseToken;
        public static Builder NewBuilder() => new Builder();

        public sealed class Builder : Java.Lang.Object
        {
            readonly AcknowledgePurchaseParams _params = new AcknowledgePurchaseParams();
            public Builder SetPurchaseToken(string purchaseToken) { _params.PurchaseToken = purchaseToken; return this; }
            public AcknowledgePurchaseParams Build() => _params;
        }
    }

    public sealed class ConsumeParams : Java.Lang.Object
    {
        internal string PurchaseToken;
        public static Builder NewBuilder() => new Builder();

        public sealed class Builder : Java.Lang.Object
        {
            readonly ConsumeParams _params = new ConsumeParams();
            public Builder SetPurchaseToken(string purchaseToken) { _params.PurchaseToken = purchaseToken; return this; }
            public ConsumeParams Build() => _params;
        }
    }

    public sealed class ConsumeResult : Java.Lang.Object
    {
        internal ConsumeResult(BillingResult billingResult, string purchaseToken) => (BillingResult, PurchaseToken) = (billingResult, purchaseToken);
        public BillingResult BillingResult { get; }
        public string PurchaseToken { get; }
    }
}
