/*
 * Plain product record returned by IInAppPurchase.GetProductDetailsAsync; its price is held as a
 * string.
 */
namespace Cyvirex.Models
{
    public class InAppBillingProduct
    {
        public string Description { get; set; }
        public string LocalizedPrice { get; set; }
        public string Name { get; set; }
        public string ProductId { get; set; }
    }
}
