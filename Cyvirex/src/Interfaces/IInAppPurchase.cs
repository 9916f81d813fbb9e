/*
 * Contract for in-app billing over the Models types. Products are looked up by id. PurchaseAsync
 * returns a plain Task, so a completed purchase reaches callers through the PurchaseCompleted
 * event, which carries an InAppBillingPurchase.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyvirex.Models;

namespace Cyvirex.Interfaces
{
    public interface IInAppPurchase
    {
        bool IsConnected { get; set; }
        event EventHandler<InAppBillingPurchase> PurchaseCompleted;
        Task ConnectAsync();
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingProduct>> GetProductDetailsAsync(IEnumerable<string> productIds);
        Task HandlePendingTransactions();
        Task PurchaseAsync(string productId, string obfuscatedAccountId);
        void SignIn(string oauthServerClientId);
        void SignOut();
    }
}
