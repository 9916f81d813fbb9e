/*
 * Checks the Menu, Favorites and Settings tabs on the Phone by typing into and submitting search
 * field 1, tapping items and toggles, and reading the screen. Favorites are added and removed with
 * the star icon on a calculator page. Settings tests cover font size, the status bar, haptic rows
 * and the theme. AppearanceThemeIsKept carries the theme across three launches sharing one
 * temporary data folder.
 */
using System;
using System.IO;
using Cyvirex.Services.NavigationServices;
using Cyvirex.Views.Settings.HapticFeedback;
using Microsoft.Extensions.DependencyInjection;
using Stubs.Device;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuSearchHidesShowsAgainAndClears()
    {
        using var phone = new Phone();
        phone.Launch();
        phone.Do("tap Menu");
        phone.Do("type 1 xyz");
        // A term matching no item shows the no-results message on submit.
        Assert.Contains("no calculators or converters that contain the name 'xyz'", phone.Do("enter 1"));

        phone.Do("type 1 mass");
        // Mass matches only the Mass converter, so other sections and the message disappear.
        var screen = phone.Do("enter 1");
        Assert.Contains("Common Converters\n\\uF5CD\nMass\n", screen);
        Assert.DoesNotContain("Speed", screen);
        Assert.DoesNotContain("Basic Calculator", screen);
        Assert.DoesNotContain("Sorry", screen);

        // Clearing the field brings the full list back without a submit.
        screen = phone.Do("type 1 ");
        Assert.Contains("Arithmetic Calculator", screen);
        Assert.Contains("Torque", screen);
        Assert.Contains("== UnitConvertersPage", phone.Do("tap Torque"));
    }

    [Fact]
    public void FavoritesListSearchAndOpen()
    {
        using var phone = new Phone();
        phone.Launch();
        phone.Do("tap Favorites");
        phone.Do("type 1 bmi");
        // Searching an empty favourites list shows its message and must not crash.
        var screen = phone.Do("enter 1");
        Assert.Contains("There are no favorite calculator", screen);
        Assert.DoesNotContain("crash", screen);

        phone.Do("tap Menu");
        phone.Do("tap BMI");
        // The star icon on each page adds that page to favourites, and back returns to the Menu
        // tab.
        phone.Do("tap \\uF005");
        phone.Do("back");
        phone.Do("tap Age");
        phone.Do("tap \\uF005");
        phone.Do("back");
        screen = phone.Do("tap Favorites");
        Assert.Contains("BMI", screen);
        Assert.Contains("Age", screen);

        phone.Do("type 1 xyz");
        // A term matching no favourite hides both, and bmi leaves only BMI.
        Assert.DoesNotContain("BMI", phone.Do("enter 1"));
        phone.Do("type 1 bmi");
        screen = phone.Do("enter 1");
        Assert.Contains("\nBMI\n", screen);
        Assert.DoesNotContain("Age", screen);

        Assert.Contains("== BodyMassIndexPage", phone.Do("tap BMI"));
        // Tapping the star again removes BMI, so the list shown after back no longer has it.
        phone.Do("tap \\uF005");
        screen = phone.Do("back");
        Assert.DoesNotContain("BMI", screen);
        Assert.Contains("Age", screen);
    }

    [Fact]
    public void FontSizeAndStatusBar()
    {
        using var phone = new Phone();
        phone.Launch();
        phone.Do("tap Settings");
        phone.Do("tap +");
        // Each + adds 0.1 to the font size, so two taps from 1.0 give 1.2.
        Assert.Contains("Font Size\n1.2\n", phone.Do("tap +"));
        Assert.Contains("== AppearancePage", phone.Do("tap Appearance"));
        phone.Do("back");

        // Tapping the current Yes hides the status bar with the Fullscreen flag and flips the
        // value to No; tapping No clears the flag.
        var screen = phone.Do("tap Yes");
        Assert.Contains("device: window flags added: Fullscreen", screen);
        Assert.Contains("Show Device Status Bar\nNo\n", screen);
        Assert.Contains("device: window flags cleared: Fullscreen", phone.Do("tap No"));
    }

    [Fact]
    public void HapticFeedbackRowsToggle()
    {
        using var phone = new Phone();
        phone.Launch();
        phone.RunOnMain(() => phone.Services.GetRequiredService<NavigationService>().OpenPageAsync<HapticFeedbackPage>());
        // Tapping a row's No value flips it to Yes.
        Assert.Contains("Button Sounds\nYes\n", phone.Do("tap No"));
    }

    [Fact]
    public void AppearanceThemeIsKept()
    {
        var dataDir = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
        try
        {
            using (var phone = new Phone(dataDir))
            {
                phone.Launch();
                phone.Do("tap Settings");
                phone.Do("tap Appearance");
                // Dark sets the status bar colour to #FF000000.
                Assert.Contains("device: status bar colour #FF000000", phone.Do("tap Dark"));
            }
            using (var phone = new Phone(dataDir))
            {
                // The stored theme is applied at launch, before any tap.
                Assert.Contains("device: status bar colour #FF000000", phone.Launch());
                Assert.Contains("Appearance\nDark\n", phone.Do("tap Settings"));
                phone.Do("tap Appearance");
                // Light sets the status bar colour to #FFE6E6E6; Dark is chosen again so the third
                // launch proves the last choice is stored.
                Assert.Contains("status bar colour #FFE6E6E6", phone.Do("tap Light"));
                phone.Do("tap Dark");
            }
            using var again = new Phone(dataDir);
            again.Launch();
            Assert.Contains("Appearance\nDark\n", again.Do("tap Settings"));
        }
        finally
        {
            try { Directory.Delete(dataDir, recursive: true); } catch (IOException) { }
        }
    }
}
