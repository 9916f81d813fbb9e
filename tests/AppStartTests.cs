/*
 * Launches the Phone to check the tab bar at start and settings that must survive a restart.
 * Carriage returns are stripped from screen text so the line-based matches hold with any newline
 * style. The restart test points two phones at one temporary data folder, changes state in the
 * first, reads it back in the second, then deletes the folder.
 */
using System;
using System.IO;
using Stubs.Device;
using Xunit;

public class AppStartTests
{
    [Fact]
    public void StartsOnCalculatorTabAndSwitchesTabs()
    {
        using var phone = new Phone();
        var screen = phone.Launch().Replace("\r", "");
        Assert.Contains("== HeadingFooterPage\nCalculator\n", screen);
        foreach (var tab in new[] { "Calculator", "Menu", "Favorites", "Settings", "About" })
            Assert.Contains(tab, screen.Split('\n'));

        // The order ends on Calculator, so switching back to the starting tab is covered too.
        foreach (var tab in new[] { "Menu", "Favorites", "Settings", "About", "Calculator" })
            Assert.Contains("== HeadingFooterPage\n" + tab + "\n", phone.Do("tap " + tab).Replace("\r", ""));
    }

    [Fact]
    public void SecondLaunchKeepsSettingsAndFavorites()
    {
        var dataDir = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
        try
        {
            using (var phone = new Phone(dataDir))
            {
                phone.Launch();
                phone.Do("tap \\uF005");
                phone.Do("tap Settings");
                // One tap of + raises the font size from 1.0 to 1.1.
                Assert.Contains("1.1", phone.Do("tap +"));
                // Tapping the status bar's current Yes value hides it, which the second launch
                // shows by adding the Fullscreen flag at start.
                phone.Do("tap Yes");
            }

            using var again = new Phone(dataDir);
            Assert.Contains("device: window flags added: Fullscreen", again.Launch());
            Assert.Contains("1.1", again.Do("tap Settings"));
            Assert.Contains("Arithmetic Calculator", again.Do("tap Favorites"));
        }
        finally
        {
            // Cleanup failures are ignored so they cannot mask the test's own result.
            try { Directory.Delete(dataDir, recursive: true); } catch (IOException) { }
        }
    }
}
