/*
 * Launches the app twice, on separate stubbed phones that share one fresh temp data folder, so the
 * second launch reads what the first stored.
 */
using System.IO;
using Cyvirex.Services.TrackingServices;
using Microsoft.Extensions.DependencyInjection;
using Stubs.Device;
using Xunit;

public class TrackingTests
{
    [Fact]
    public void LaunchCountIsKeptAcrossLaunches()
    {
        var dataDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        int firstCount;
        using (var phone = new Phone(dataDir))
        {
            phone.Launch();
            firstCount = phone.Services.GetRequiredService<TrackingService>().AppLaunches;
        }

        using (var phone = new Phone(dataDir))
        {
            phone.Launch();
            // The second launch must add exactly one to the stored count.
            Assert.Equal(firstCount + 1, phone.Services.GetRequiredService<TrackingService>().AppLaunches);
        }
    }
}
