using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.TrackingServices;
using Microsoft.Extensions.DependencyInjection;
using Stubs;
using Stubs.Device;
using Xunit;

public class AboutTests
{
    /// <summary>
    /// A fresh, randomly named folder under the temp path, so each relaunch test starts from
    /// nothing and shares state only between its own two phones.
    /// </summary>
    static string NewDataDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    /// <summary>
    /// Returns the launch count as it stands after this launch, so a caller can expect the next
    /// launch's start data to carry that count plus one.
    /// </summary>
    static int OpenFeedback(Phone phone)
    {
        phone.Launch();
        phone.Do("tap About");
        phone.Do("tap Talk to us");
        return phone.Services.GetRequiredService<TrackingService>().AppLaunches;
    }

    /// <summary>Waits until the server has taken this request, then shows the screen.</summary>
    static string AfterRequest(Phone phone, string part)
    {
        // Polls at most 200 times, 50 ms apart (about 10 seconds), and shows the screen even on
        // timeout, so a request that never came fails at the caller's asserts instead of here.
        for (var i = 0; i < 200 && !phone.Server.Requests.Any(r => r.Contains(part)); i++) Thread.Sleep(50);
        return phone.Screen();
    }

    /// <summary>
    /// The trailing comma pins the whole number: StartOf(5) gives "appLaunches":5, which a body
    /// holding "appLaunches":50 does not contain.
    /// </summary>
    static string StartOf(int launches) => $"\"appLaunches\":{launches},";

    [Fact]
    public void FeedbackReachesTheServerThenTheFormClears()
    {
        using var phone = new Phone();
        OpenFeedback(phone);
        // This Submit on the empty form is made before anything is typed, and Assert.Single below
        // requires exactly one feedback request, so it must send nothing.
        phone.Do("tap Submit");
        // The number picks the form field as the screen labels it: [1] is the entry, [3] the
        // editor.
        phone.Do("type 1 Bob");
        phone.Do("type 3 hello");
        phone.Do("tap Submit");

        Assert.Contains("Thank you for contacting us.", AfterRequest(phone, "PostFeedbackData"));
        Assert.Contains("\"comment\":\"hello\"", Assert.Single(phone.Server.Requests, r => r.StartsWith("POST /api/PostFeedbackData")));
        var screen = phone.Do("tap OK");
        Assert.Contains("[1] entry \"\" = \"\"\n", screen);
        Assert.Contains("[3] editor \"\" = \"\"", screen);
    }

    [Fact]
    public void InvalidEmailIsRefusedAndNothingIsSent()
    {
        using var phone = new Phone();
        OpenFeedback(phone);
        // "x@" has no part after the @, so it must be refused before any request is made.
        phone.Do("type 2 x@");
        phone.Do("type 3 hello");
        Assert.Contains("Please enter a valid email address", phone.Do("tap Submit"));
        Assert.DoesNotContain(phone.Server.Requests, r => r.Contains("PostFeedbackData"));
    }

    [Fact]
    public void FeedbackWrittenOfflineIsSentAtTheNextLaunch()
    {
        var dataDir = NewDataDir();
        int launches;
        using (var phone = new Phone(dataDir))
        {
            launches = OpenFeedback(phone);
            // The network goes off only after the launch, so that launch's start data has already
            // gone out and only the feedback is held back.
            phone.Do("network off");
            phone.Do("type 3 hello offline");
            Assert.Contains("this message will be sent to us when you are online", phone.Do("tap Submit"));
            Assert.DoesNotContain(phone.Server.Requests, r => r.Contains("PostFeedbackData"));
        }

        using var again = new Phone(dataDir);
        again.Launch();
        // The feedback from the first run is expected as the second-to-last request, sent just
        // before this launch's start data, which is taken to be last.
        AfterRequest(again, StartOf(launches + 1));
        var requests = again.Server.Requests;
        Assert.StartsWith("POST /api/PostFeedbackData", requests[^2]);
        Assert.Contains("\"comment\":\"hello offline\"", requests[^2]);
    }

    [Fact]
    public void StartLogAndCrashQueuedOfflineAreReplayedInOrder()
    {
        var dataDir = NewDataDir();
        int launches;
        using (var phone = new Phone(dataDir))
        {
            // The network is off before launch, so even this launch's start data is queued and the
            // request list stays empty.
            PhoneHost.NetworkOn = false;
            phone.Launch();
            launches = phone.Services.GetRequiredService<TrackingService>().AppLaunches;
            var crashService = phone.Services.GetRequiredService<CrashService>();
            phone.RunOnMain(() => { _ = crashService.RegisterCrash("AboutTests", new InvalidOperationException("boom")); });
            Assert.Contains("A problem has been encountered", phone.Screen());
            Assert.Empty(phone.Server.Requests);
        }

        using var again = new Phone(dataDir);
        again.Launch();
        AfterRequest(again, StartOf(launches + 1));
        var requests = again.Server.Requests;
        // Expected replay order at the next launch: the first launch's start data at [^3], then
        // the crash at [^2], then the new start data last.
        Assert.Contains(StartOf(launches), requests[^3]);
        Assert.StartsWith("POST /api/RegisterCrash", requests[^2]);
        Assert.Contains("\"exMessage\":\"boom\"", requests[^2]);
    }

    [Fact]
    public void AboutRowsReachThePhone()
    {
        using var phone = new Phone();
        phone.Launch();
        phone.Do("tap About");
        Assert.Contains("device: store page opens for com.example.calctic", phone.Do("tap Review app"));
        Assert.Contains("device: share sheet: title \"Share application\", text \"Share Calctic with your friends!\", uri \"https://play.google.com/store/apps/details?id=com.example.calctic\"",
            phone.Do("tap Share with Friends"));
        Assert.Contains("Version\n1.0\nBuild\n1\n", phone.Do("tap Application Info"));
        phone.Do("back");
        phone.Do("tap Privacy Policy");
        Assert.Contains("device: browser opens https://cyvirex.example/", phone.Do("tap https://cyvirex.example"));
        phone.Do("back");
        Assert.Contains("== TermsPage", phone.Do("tap Terms and Conditions"));
    }

    [Fact]
    public void ReviewIsAskedAtTheFifthLaunch()
    {
        var dataDir = NewDataDir();
        using (var phone = new Phone(dataDir))
        {
            phone.Launch();
            // The count of 4 and the unreviewed flag must carry over through dataDir to the next
            // Phone, whose launch then makes the count 5.
            phone.Services.GetRequiredService<TrackingService>().AppLaunches = 4;
            phone.Services.GetRequiredService<BaseConfigService>().AppReviewed = false;
        }

        using var fifth = new Phone(dataDir);
        fifth.Launch();
        // The prompt is checked only once start data with a count of 5 has reached the server.
        Assert.Contains("We noticed that you've used this application 5 times", AfterRequest(fifth, StartOf(5)));
        Assert.Contains("device: store page opens for com.example.calctic", fifth.Do("tap Yes"));
    }
}
