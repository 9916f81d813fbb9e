/*
 * Plain record of one purchase, and the payload of IInAppPurchase.PurchaseCompleted. OriginalJson
 * and Signature are kept as strings beside the separate fields.
 */
namespace Cyvirex.Models
{
    public class InAppBillingPurchase
    {
        public bool AutoRenewing { get; set; }
        public string Description { get; set; }
        public string DeveloperPayload { get; set; }
        public bool IsAcknowledged { get; set; }
        public string Name { get; set; }
        public string OrderId { get; set; }
        public string OriginalJson { get; set; }
        public string PackageName { get; set; }
        public string ProductId { get; set; }
        /// <summary>
        /// Stored as a long, not a DateTime, so any conversion is left to the reader.
        /// </summary>
        public long PurchaseTime { get; set; }
        public string PurchaseToken { get; set; }
        public int Quantity { get; set; }
        public string Signature { get; set; }
        /// <summary>
        /// A reference that stays null unless the code building the record sets it.
        /// </summary>
        public AccountIdentifiers AccountIdentifiers { get; set; }
    }
}
