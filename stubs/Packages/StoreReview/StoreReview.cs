// Stands in for Plugin.StoreReview: opening the store page is reported by the phone.
using Stubs;

namespace Plugin.StoreReview.Abstractions
{
    public interface IStoreReview
    {
        void OpenStoreReviewPage(string appId);
    }
}

namespace Plugin.StoreReview
{
    using Plugin.StoreReview.Abstractions;

    public class CrossStoreReview
    {
        public static bool IsSupported => true;
        public static IStoreReview Current { get; } = new StoreReviewImplementation();
    }

    class StoreReviewImplementation : IStoreReview
    {
        public void OpenStoreReviewPage(string appId) => PhoneHost.Report("store page opens for " + appId);
    }
}
