/*
 * Exercises the app's Android-facing services on a scripted Phone: in-app billing, purchase
 * storage and syncing, the biometric prompt, media volume, telephony data, notifications and the
 * Menu tab reload. Services come from the phone's dependency-injection container, and calls into
 * the app go through RunOnMain. Asynchronous calls use Await, which keeps the main loop turning
 * until the task finishes. Results are checked against the phone's printed device output, its
 * server request log and its local database.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.BillingClient.Api;
using Cyvirex.Interfaces;
using Cyvirex.Models;
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Services.InAppPurchaseServices;
using Cyvirex.Tables.DB1;
using Microsoft.Extensions.DependencyInjection;
using Plugin.LocalNotification;
using Plugin.LocalNotification.EventArgs;
using Plugin.LocalNotification.Platforms;
using Stubs.Device;
using Xunit;

public class AndroidServicesTests
{
    // Runs the call on the main thread and keeps the loop going until its task is done.
    static T Await<T>(Phone phone, Func<Task<T>> call)
    {
        var task = phone.RunOnMain(call);
        while (!task.IsCompleted) phone.RunOnMain(() => { });
        return task.Result;
    }

    static Phone Launched()
    {
        var phone = new Phone();
        phone.Launch();
        return phone;
    }

    [Fact]
    public void StorePurchaseEndsCancelledAndNothingIsPaid()
    {
        using var phone = Launched();
        var iap = phone.Services.GetRequiredService<IInAppPurchase>();
        var paid = 0;
        iap.PurchaseCompleted += (_, _) => paid++;
        // Only coffee is offered, so asking for coffee and tea yields just the one known product.
        BillingClient.Offer("coffee", "Coffee", "A coffee", "$1.99");

        phone.RunOnMain(() => iap.ConnectAsync());
        var products = Await(phone, () => iap.GetProductDetailsAsync(new[] { "coffee", "tea" })).ToList();
        Assert.True(iap.IsConnected);
        Assert.Equal("coffee Coffee $1.99", string.Join(";", products.Select(p => $"{p.ProductId} {p.Name} {p.LocalizedPrice}")));

        // The purchase is not awaited; the billing flow ends with a user cancel, so
        // PurchaseCompleted never fires and paid stays 0.
        phone.RunOnMain(() => iap.PurchaseAsync("coffee", "account1"));
        phone.RunOnMain(() => iap.HandlePendingTransactions());
        phone.RunOnMain(() => { iap.SignIn("server-client"); iap.SignOut(); });
        var printed = string.Join("\n", phone.Output);
        Assert.Contains("device: billing flow: coffee for account account1\ndevice: billing flow ended: cancelled by the user", printed);
        Assert.Contains("device: sign-in requested:", printed);
        Assert.Contains("device: signed out", printed);
        Assert.Equal(0, paid);
    }

    [Fact]
    public void ServerPurchasesAreBoughtListedConsumedAndSynced()
    {
        using var phone = Launched();
        var service = phone.Services.GetRequiredService<InAppPurchaseService>();
        // Two unconsumed coffee purchases are stored for account1; consuming coffee for account1
        // marks one of them, as the row check below shows, and account2 has none.
        foreach (var id in new[] { "1", "2" })
            Assert.True(Await(phone, () => service.BuyInAppPurchaseForUser(new InAppBilling { InAppBillingId = id, ObfuscatedAccountId = "account1", ProductId = "coffee", PurchaseToken = "token" + id, Quantity = 1 })));
        Assert.True(Await(phone, () => service.ConsumeInAppPurchaseForUser("account1", "coffee")));
        Assert.Empty(Await(phone, () => service.GetPurchasedInAppPurchasesForUser("account2")));

        var bought = Await(phone, () => service.GetPurchasedInAppPurchasesForUser("account1")).ToList();
        var forSale = new[] { new InAppBillingProduct { ProductId = "coffee", Name = "Coffee", Description = "A coffee" } };
        phone.RunOnMain(() => service.SyncLocalInAppPurchaseDatabase(bought, forSale));

        var rows = phone.RunOnMain(() => phone.Services.GetRequiredService<Database1Service>().Find<InAppBilling>().OrderBy(r => r.InAppBillingId).ToList());
        // Syncing against the product list fills in each row's product name; row 1 is the consumed
        // one and row 2 is still open.
        Assert.Equal("1 Coffee True;2 Coffee False", string.Join(";", rows.Select(r => $"{r.InAppBillingId} {r.ProductName} {r.IsConsumed}")));
        // Cleaning the bought list against the products leaves a single entry with quantity 1.
        Assert.Equal(1, service.CleanPurchasedInAppPurchases(bought, forSale).Single().Quantity);
    }

    [Fact]
    public void RemoteSyncGivesEachSideThePurchasesOnlyTheOtherHolds()
    {
        using var phone = Launched();
        var db = phone.Services.GetRequiredService<Database1Service>();
        var service = phone.Services.GetRequiredService<InAppPurchaseService>();
        // Counts upload requests, including the one made by the buy call below.
        Func<int> posts = () => phone.Server.Requests.Count(r => r.StartsWith("POST /api/BuyIAPForUser"));
        // Going offline cancels a service's requests for good, so each step asks the container for a new one.
        Func<Task<int>> sync = async () => { await phone.Services.GetRequiredService<InAppPurchaseService>().SyncRemoteInAppPurchaseDatabase("account1"); return 0; };
        // The local row exists only in the device database and the remote row only on the server,
        // so each side holds one purchase the other lacks.
        phone.RunOnMain(() => db.Insert(new InAppBilling { InAppBillingId = "local", ObfuscatedAccountId = "account1", ProductId = "coffee", PurchaseToken = "token-local" }));
        Assert.True(Await(phone, () => service.BuyInAppPurchaseForUser(new InAppBilling { InAppBillingId = "remote", ObfuscatedAccountId = "account1", ProductId = "tea", PurchaseToken = "token-remote" })));

        // Offline, the sync changes nothing: the database keeps its single row and no upload
        // beyond the earlier buy is sent.
        phone.Do("network off");
        Await(phone, sync);
        Assert.Single(phone.RunOnMain(() => db.Find<InAppBilling>()));
        Assert.Equal(1, posts());

        phone.Do("network on");
        // Back online, the first sync uploads the local row and brings in the remote one; the
        // second finds both sides equal, so the post count rises by one only.
        Await(phone, sync);
        Await(phone, sync);
        Assert.Equal(2, posts());
        Assert.Equal("local;remote", string.Join(";", phone.RunOnMain(() => db.Find<InAppBilling>()).Select(r => r.InAppBillingId).OrderBy(id => id)));
        Assert.Equal("local;remote", string.Join(";", Await(phone, () => phone.Services.GetRequiredService<InAppPurchaseService>().GetPurchasedInAppPurchasesForUser("account1")).Select(r => r.InAppBillingId).OrderBy(id => id)));
    }

    [Fact]
    public void BiometricPromptWaitsForTheEnrolledFingerOrBack()
    {
        using var phone = Launched();
        var biometrics = phone.Services.GetRequiredService<IBiometricAuth>();
        var outcome = "";
        biometrics.OnAuthError += (_, code) => outcome += "error " + code + ";";
        biometrics.OnAuthFailed += (_, _) => outcome += "failed;";
        biometrics.OnAuthSuccess += (_, _) => outcome += "success;";

        Assert.True(biometrics.CanAuthenticate());
        Assert.Equal(Cyvirex.Enums.BiometricMethod.Fingerprint, biometrics.GetAvailableBiometricMethods());
        phone.RunOnMain(() => biometrics.Authenticate("Unlock", "Calctic", "Confirm it is you"));
        Assert.Contains("device: biometric prompt: \"Unlock\", \"Calctic\", \"Confirm it is you\"", string.Join("\n", phone.Output));
        // A finger that does not match raises OnAuthFailed and leaves the prompt open; the
        // matching finger then raises OnAuthSuccess.
        phone.Do("finger other");
        phone.Do("finger match");
        phone.RunOnMain(() => biometrics.Authenticate("Unlock", "Calctic", "Confirm it is you"));

        // Back on the second prompt dismisses it with error code 10 instead of finishing the
        // activity.
        Assert.DoesNotContain("activity MainActivity finished", phone.Do("back"));
        Assert.Equal("failed;success;error 10;", outcome);
    }

    [Fact]
    public void LowMediaVolumeIsReported()
    {
        using var phone = Launched();
        phone.Do("volume 3");
        // A media volume of 3 is reported as low.
        Assert.Equal("Phone volume set low.", Await(phone, () => phone.Services.GetRequiredService<ISoundMethod>().IsDeviceSilent()));
    }

    [Fact]
    public void PhoneServiceReadsTheTelephonyAndItsCountryReachesTheStartLog()
    {
        using var phone = Launched();
        var service = phone.Services.GetRequiredService<IPhoneService>();

        // Provider name, country and network codes are read from the phone's telephony.
        Assert.Equal("Stand-in Mobile United States 310 260", $"{service.CellularProvider} {service.ICC} {service.MCC} {service.MNC}");
        Assert.Equal((false, true, false), (service.IsCellularDataEnabled, service.IsNetworkAvailable, service.IsCellularDataRoamingEnabled));
        // The country read at launch travels in the start-data post sent to the server.
        Assert.Contains(phone.Server.Requests, r => r.StartsWith("POST /api/PostStartData") && r.Contains("\"country\":\"United States\""));
    }

    [Fact]
    public void TappedNotificationReachesItsHandler()
    {
        using var phone = Launched();
        var notifications = (NotificationServiceImpl)phone.Services.GetRequiredService<INotificationService>();
        var request = new NotificationRequest { NotificationId = 7, Title = "Rates updated", Description = "See the new rates" };

        Assert.True(Await(phone, () => notifications.Show(request)));
        // Tapping action 100 on notification 7 posts an event whose type is the action id, whose
        // int parameter is the notification id and whose string is the title.
        phone.RunOnMain(() => notifications.OnNotificationActionTapped(new NotificationActionEventArgs { ActionId = 100, Request = request }));

        Assert.Contains("device: notification 7 \"Rates updated\": See the new rates", phone.Output);
        Assert.Contains(phone.Server.Requests, r => r.StartsWith("POST /api/PostEventData") && r.Contains("\"eventType\":100,\"intParam\":7,\"strParam\":\"Rates updated\""));
    }

    [Fact]
    public void ReloadRebuildsTheMenuTab()
    {
        using var phone = Launched();
        phone.Do("tap Menu");
        // Reads the content view inside the current tab page, so a reload can be checked by
        // reference.
        Func<object> shown = () => ((Cyvirex.Templates.Pages.HeadingFooterPages.HeadingFooterPage)((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage).InnerContent;
        var before = phone.RunOnMain(shown);

        var screen = phone.Do("reload");

        // Reload must build a new content object rather than reuse the old one, while the Menu
        // list still shows its search field and items.
        Assert.NotSame(before, phone.RunOnMain(shown));
        Assert.Contains("Menu\n[1] search", screen);
        Assert.Contains("\nSplit Bill\n", screen);
        Assert.Contains("\nTorque\n", screen);
    }
}
