using System;
using System.Linq;
using System.Threading.Tasks;
using Cyvirex.Interfaces;
using Cyvirex.Models;
using Cyvirex.Services.InAppPurchaseServices;
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Tables.DB1;
using Microsoft.Extensions.DependencyInjection;
using Plugin.LocalNotification;
using Plugin.LocalNotification.Platforms;
using Plugin.LocalNotification.EventArgs;
using Stubs.Device;
using Xunit;
using Xunit.Abstractions;

public class AndroidServicesTests
{
    readonly ITestOutputHelper _out;
    public AndroidServicesTests(ITestOutputHelper o) => _out = o;

    static T Await<T>(Phone phone, Func<Task<T>> call)
    {
        var task = phone.RunOnMain(call);
        while (!task.IsCompleted) phone.RunOnMain(() => { });
        return task.Result;
    }

    [Fact]
    public void Explore()
    {
        using var phone = new Phone();
        phone.Launch();
        var start = phone.Output.Count;
        var s = phone.Services;
        var svc = s.GetService<InAppPurchaseService>();
        _out.WriteLine("buy " + Await(phone, () => svc.BuyInAppPurchaseForUser(new InAppBilling { InAppBillingId = "1", ObfuscatedAccountId = "acc", ProductId = "coffee", ProductType = "inapp", PurchaseToken = "t1", Quantity = 1 })));
        _out.WriteLine("buy " + Await(phone, () => svc.BuyInAppPurchaseForUser(new InAppBilling { InAppBillingId = "2", ObfuscatedAccountId = "acc", ProductId = "coffee", ProductType = "inapp", PurchaseToken = "t2", Quantity = 1 })));
        var list = Await(phone, () => svc.GetPurchasedInAppPurchasesForUser("acc")).ToList();
        _out.WriteLine("list " + list.Count + " " + string.Join(",", list.Select(p => p.InAppBillingId + p.ProductId + p.IsConsumed)));
        _out.WriteLine("consume " + Await(phone, () => svc.ConsumeInAppPurchaseForUser("acc", "coffee")));
        list = Await(phone, () => svc.GetPurchasedInAppPurchasesForUser("acc")).ToList();
        var forSale = new[] { new InAppBillingProduct { ProductId = "coffee", Name = "Coffee", Description = "A coffee" } };
        phone.RunOnMain(() => svc.SyncLocalInAppPurchaseDatabase(list, forSale));
        var rows = phone.RunOnMain(() => s.GetService<Database1Service>().Find<InAppBilling>().ToList());
        _out.WriteLine("rows " + string.Join(";", rows.Select(r => $"{r.InAppBillingId} {r.ProductName} {r.IsConsumed} {r.Quantity}")));
        var cleaned = svc.CleanPurchasedInAppPurchases(list, forSale).ToList();
        _out.WriteLine("clean " + string.Join(";", cleaned.Select(r => $"{r.InAppBillingId} {r.ProductName} {r.Quantity}")));

        var ns = s.GetService<INotificationService>();
        _out.WriteLine("same " + ReferenceEquals(ns, LocalNotificationCenter.Current));
        phone.RunOnMain(() => ((NotificationServiceImpl)LocalNotificationCenter.Current).OnNotificationActionTapped(new NotificationActionEventArgs { ActionId = 100, Request = new NotificationRequest { NotificationId = 7, Title = "Hi" } }));

        phone.Do("tap Menu");
        object before = phone.RunOnMain(() => ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage is Cyvirex.Templates.Pages.HeadingFooterPages.HeadingFooterPage h ? h.InnerContent : null);
        phone.Do("reload");
        object after = phone.RunOnMain(() => ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage is Cyvirex.Templates.Pages.HeadingFooterPages.HeadingFooterPage h ? h.InnerContent : null);
        _out.WriteLine("rebuilt " + !ReferenceEquals(before, after) + " " + (before != null));
        phone.Do("tap Age");
        phone.Do("reload");
        phone.Do("back");
        phone.Do("tap About");
        phone.Do("reload");
        phone.Do("tap Settings");
        phone.Do("reload");
        foreach (var l in phone.Output.Skip(start).Where(l => l.StartsWith("device") || l.StartsWith("server") || l.StartsWith("crash") || l.StartsWith("  ") || l.StartsWith("phone"))) _out.WriteLine(l);
    }
}
