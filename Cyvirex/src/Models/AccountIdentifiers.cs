/*
 * Account and profile string pair carried by InAppBillingPurchase.AccountIdentifiers.
 */
namespace Cyvirex.Models
{
    public class AccountIdentifiers
    {
        public string ObfuscatedAccountId { get; set; }
        public string ObfuscatedProfileId { get; set; }
    }
}
