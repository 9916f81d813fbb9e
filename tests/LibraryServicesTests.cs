/*
 * Exercises the database and HTTP services of a launched Phone. One test runs batches of SQL
 * through RunExecute and counts the rows that survive. The other seeds the offline queue, posts an
 * event and checks which queued rows were sent, kept or added, first with the server answering and
 * then with it gone.
 */
using System.Linq;
using System.Threading.Tasks;
using Cyvirex.Constants;
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Services.HttpServices;
using Cyvirex.Tables.DB1;
using Microsoft.Extensions.DependencyInjection;
using Stubs.Device;
using Xunit;

public class LibraryServicesTests
{
    [Fact]
    public void RunExecuteCommitsEveryStatementOrNone()
    {
        using var phone = new Phone();
        phone.Launch();
        var db = phone.Services.GetRequiredService<Database1Service>();
        db.Execute("CREATE TABLE Probe (N INTEGER)");
        const string add = "INSERT INTO Probe VALUES (1)";

        // Each tuple holds one affected-row count per statement; the four batches insert 2+3+4+5 =
        // 14 rows.
        Assert.Equal((1, 1), db.RunExecute(add, add));
        Assert.Equal((1, 1, 1), db.RunExecute(add, add, add));
        Assert.Equal((1, 1, 1, 1), db.RunExecute(add, add, add, add));
        Assert.Equal((1, 1, 1, 1, 1), db.RunExecute(add, add, add, add, add));
        // A failing statement undoes the one before it.
        db.RunExecute(add, "INSERT INTO Missing VALUES (1)");
        // Still 14: the insert before the failing statement was rolled back.
        Assert.Equal(14, db.ExecuteScalar<int>("SELECT COUNT(*) FROM Probe"));
    }

    [Fact]
    public void ReplayKeepsRefusedRowsAndAFailedCrashReportIsQueued()
    {
        using var phone = new Phone();
        phone.Launch();
        var db = phone.Services.GetRequiredService<Database1Service>();
        var http = phone.Services.GetRequiredService<HttpService>();
        // Reads the offline queue as type plus payload for comparison.
        string[] Queued() => db.Find<OfflineTracking>().Select(r => r.SerializedType + " " + r.SerializedItem).ToArray();
        Task<string> Post() => phone.RunOnMain(() => http.PostDataToAzure(Azure.PostEventDataEndpoint, "{}", Azure.PostEventDataApiKey));

        // The server refuses a row that is not JSON.
        db.Insert(new OfflineTracking { SerializedType = "LogEvent", SerializedItem = "not json" });
        db.Insert(new OfflineTracking { SerializedType = "LogEvent", SerializedItem = "{\"activity\":\"queued\"}" });
        // Posting replays the queue: the JSON row reaches the server and leaves the queue, the
        // refused row stays first, and one Crash row follows it.
        Post();
        var queued = Queued();
        Assert.Equal("LogEvent not json", queued[0]);
        Assert.StartsWith("Crash ", Assert.Single(queued.Skip(1)));
        Assert.Contains(phone.Server.Requests, r => r.Contains("\"activity\":\"queued\""));

        // With the server gone, even the crash report cannot be sent: it is queued, and nothing is thrown.
        phone.Server.Dispose();
        // Without a server the post still completes without throwing, and a second Crash row joins
        // the queue.
        Assert.True(Post().IsCompletedSuccessfully);
        Assert.Equal(2, Queued().Count(r => r.StartsWith("Crash ")));
    }
}
