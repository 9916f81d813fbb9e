/*
 * SQLite row for one in-app purchase, keyed by the string InAppBillingId.
 */
using SQLite;

namespace Cyvirex.Tables.DB1
{
    public class InAppBilling : DatabaseTable
    {
        /// <summary>
        /// A string key without AutoIncrement, so the caller must supply a unique value, and
        /// NotNull rejects null.
        /// </summary>
        [PrimaryKey, NotNull]
        public string InAppBillingId { get; set; }
        public bool IsConsumed { get; set; }
        public string ObfuscatedAccountId { get; set; }
        public string ProductDescription { get; set; }
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductType { get; set; }
        public string PurchaseToken { get; set; }
        public int Quantity { get; set; }
    }
}
