/*
 * Tests shared screen parts on the Phone: the validation guard on back navigation, tab leave
 * events, custom Android renderers, header icons, the calendar header, the welcome carousel, the
 * custom date picker, the prompt popup and the language service. Most tests open a page through
 * the container's NavigationService on the main thread, then read the screen or device output.
 * GuardedViewModel and GuardedPage give tests a page whose leaving can be allowed or refused and
 * counted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Cyvirex.Android.Renderers;
using Cyvirex.Extensions;
using Cyvirex.Renderers;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.LanguageServices;
using Cyvirex.Services.NavigationServices;
using Cyvirex.Templates.Icons;
using Cyvirex.Templates.Pages.Base;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Cyvirex.ViewModels.Base;
using Cyvirex.Views.Welcome;
using Microsoft.Extensions.DependencyInjection;
using Stubs.Device;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

public class LibraryScreensTests
{
    /// <summary>
    /// ValidatePage answers with MayLeave, which the test sets, and Left counts OnDisappearing
    /// calls.
    /// </summary>
    class GuardedViewModel : BaseViewModel
    {
        public bool MayLeave;
        public int Left;
        public override bool ValidatePage() => MayLeave;
        public override void OnDisappearing() => Left++;
    }

    class GuardedPage : HeadingFooterPage<GuardedViewModel>
    {
        public GuardedPage(GuardedViewModel viewModel) : base(viewModel) => PageTitle = "Guarded";
    }

    [Fact]
    public void HardwareBackLeavesAPageOnlyOnceItsValidationPasses()
    {
        using var phone = new Phone();
        phone.Launch();
        var viewModel = new GuardedViewModel();
        phone.RunOnMain(() => phone.Services.GetRequiredService<NavigationService>().OpenPageAsync(new GuardedPage(viewModel)));

        // While validation fails, back keeps the page on screen.
        Assert.Contains("== GuardedPage", phone.Do("back"));
        viewModel.MayLeave = true;
        // Once validation passes, the same back leaves it.
        Assert.DoesNotContain("GuardedPage", phone.Do("back"));
    }

    [Fact]
    public void ASecondTabbedPageTellsItsOwnTabThatItLeaves()
    {
        using var phone = new Phone();
        phone.Launch();
        phone.Do("tap Menu");
        var nav = phone.Services.GetRequiredService<NavigationService>();
        var (first, second) = (new GuardedViewModel { MayLeave = true }, new GuardedViewModel { MayLeave = true });
        // Both tabs may leave, so only the disappear count is under test.
        phone.RunOnMain(() => nav.OpenPageAsync(new HeadingFooterPage().SetupTabs(nav, phone.Services)
            .AddTab<GuardedPage>("One", "\uF00D", true, first)
            .AddTab<GuardedPage>("Two", "\uF00D", true, second)));

        phone.RunOnMain(() => nav.OpenTab<GuardedPage>(second));
        // Switching to the second tab runs the first tab's OnDisappearing exactly once.
        Assert.Equal(1, first.Left);
    }

    [Fact]
    public void RoundedEntryAndPickerKeepTheBackgroundTheyAskFor()
    {
        using var phone = new Phone();
        phone.Launch();
        var context = Android.App.Application.Context;
        var entry = new RoundedEntryRendererAndroid(context);
        ((IVisualElementRenderer)entry).SetElement(new RoundedEntry { IsCurvedCornersEnabled = true, BackgroundColor = Color.Red, BorderWidth = 2, CornerRadius = 20 });
        // The rounded entry's background is drawn from the element's red fill and 2-pixel border.
        Assert.StartsWith("Rectangle fill #FFFF0000 stroke 2px", entry.Control.Background.ToString());

        var element = new CustomPicker { BackgroundColor = Color.Red, BorderWidth = 2, CornerRadius = 20 };
        var picker = new CustomPickerRendererAndroid(context);
        ((IVisualElementRenderer)picker).SetElement(element);
        var look = picker.Control.Background.ToString();
        // Turning the error border on and back off must restore the exact background the element
        // asked for.
        element.IsBorderErrorVisible = true;
        element.IsBorderErrorVisible = false;
        Assert.Equal(look, picker.Control.Background.ToString());
    }

    [Fact]
    public void HeaderIconsOutliveAFooterChangeAndGiveWayToNewOnes()
    {
        using var phone = new Phone();
        phone.Launch();
        phone.Do("tap Menu");
        phone.Do("tap BMI");
        var page = (HeadingFooterPage)HeadingBase.CurrentView;

        // Showing the footer keeps the header's existing icon.
        phone.RunOnMain(() => page.IsFooterVisible = true);
        Assert.Contains("\\uF005", phone.Screen());

        // Replacing the icon list removes the old icon rather than adding to it.
        phone.RunOnMain(() => page.NavigationBarRightIcons = new List<PageHeadingIcon> { new PageHeadingIcon("\uF00D", true) });
        var screen = phone.Screen();
        Assert.Contains("\\uF00D", screen);
        Assert.DoesNotContain("\\uF005", screen);

        // A null list clears the icons without a crash.
        phone.RunOnMain(() => page.NavigationBarRightIcons = null);
        Assert.DoesNotContain("\\uF00D", phone.Screen());
        Assert.DoesNotContain(phone.Output, line => line.StartsWith("crash"));
    }

    [Fact]
    public void CalendarHeaderNamesTheMonthShown()
    {
        using var phone = new Phone();
        phone.Launch();
        var calendar = new Cyvirex.Templates.Calendars.Calendar { MoveToDate = new DateTime(2026, 3, 1) };
        phone.RunOnMain(() => phone.Services.GetRequiredService<NavigationService>().OpenPageAsync(new ContentPage { Content = calendar }));
        // MoveToDate decides which month the header names.
        Assert.Contains("\nMarch 2026\n", phone.Do("screen"));
    }

    [Fact]
    public void WelcomeArrowsTimerAndGetStarted()
    {
        using var phone = new Phone();
        phone.Launch();
        var skipped = 0;
        phone.RunOnMain(() =>
        {
            var vm = phone.Services.GetRequiredService<WelcomePageViewModel>();
            vm.OnSkip = () => skipped++;
            _ = phone.Services.GetRequiredService<NavigationService>()
                .OpenPageAsync(new WelcomePage(vm, new[] { "One", "Two" }, new[] { "First", "Second" }));
        });

        var screen = phone.Do("screen");
        // On the first slide only the forward arrow shows; the back arrow appears from the second
        // slide on.
        Assert.Contains("== WelcomePage\nOne\nFirst\n\\uF054\nGet started", screen);
        Assert.DoesNotContain("\\uF053", screen);

        screen = phone.Do("tap \\uF054");
        Assert.Contains("== WelcomePage\nTwo\nSecond\n\\uF053\nGet started", screen);

        // Waiting a little over five seconds lets the carousel move on by itself; from the last of
        // the two slides it returns to the first.
        Thread.Sleep(5300);
        Assert.Contains("== WelcomePage\nOne\nFirst\n\\uF054\nGet started", phone.Do("screen"));

        // Get started calls the view model's OnSkip once.
        phone.Do("tap Get started");
        Assert.Equal(1, skipped);
    }

    [Fact]
    public void CustomDatePickerRunsOnDateSelectedOnlyWhenADateIsPicked()
    {
        using var phone = new Phone();
        phone.Launch();
        var selected = 0;
        var picker = new Cyvirex.Renderers.CustomDatePicker { Date = new DateTime(2026, 12, 14) };
        picker.OnDateSelected = () => selected++;
        phone.RunOnMain(() => phone.Services.GetRequiredService<NavigationService>().OpenPageAsync(new ContentPage { Content = picker }));

        phone.Do("screen");
        // Picking a new date fires OnDateSelected once.
        Assert.Contains("[1] date \"\" = \"2027-01-02\"", phone.Do("pick 1 2027-01-02"));
        Assert.Equal(1, selected);
        // A pick with no date leaves the count at 1.
        phone.Do("pick 1");
        Assert.Equal(1, selected);
    }

    [Fact]
    public void PromptReturnsTypedTextOrEmptyOnCancel()
    {
        using var phone = new Phone();
        phone.Launch();
        var nav = phone.Services.GetRequiredService<NavigationService>();
        Task<string> Ask() => phone.RunOnMain(() => nav.ShowPromptAsync("Name", "Who are you?", Keyboard.Text, placeHolder: "Your name"));

        var answer = Ask();
        // OK on an empty entry keeps the popup open and the task pending.
        var screen = phone.Do("tap OK");
        Assert.Contains("== popup SimplePrompt\nName\nWho are you?\n[1] entry \"Your name\" = \"\"\nCancel\nOK", screen);
        Assert.False(answer.IsCompleted);

        phone.Do("type 1 Ada");
        // With text typed, OK closes the popup and completes the task with that text.
        Assert.DoesNotContain("popup", phone.Do("tap OK"));
        Assert.Equal("Ada", answer.Result);

        answer = Ask();
        phone.Do("type 1 Bob");
        // Cancel discards the typed text and returns an empty string.
        Assert.DoesNotContain("popup", phone.Do("tap Cancel"));
        Assert.Equal("", answer.Result);
    }

    [Fact]
    public void LanguageServiceSetsTheStoredLanguagesCulture()
    {
        using var phone = new Phone();
        phone.Launch();
        var (culture, uiCulture) = (CultureInfo.DefaultThreadCurrentCulture, CultureInfo.DefaultThreadCurrentUICulture);
        string raised = null;
        EventHandler<string> changed = (_, language) => raised = language;
        try
        {
            phone.RunOnMain(() =>
            {
                // Stored language 1 is expected to yield the fr culture and event value.
                phone.Services.GetRequiredService<BaseConfigService>().Language = 1;
                var languageService = phone.Services.GetRequiredService<LanguageService>();
                languageService.PreferredLanguageChanged += changed;
                languageService.Initialize();
            });
            Assert.Equal("fr", CultureInfo.DefaultThreadCurrentUICulture.Name);
            Assert.Equal("fr", CultureInfo.DefaultThreadCurrentCulture.Name);
            Assert.Equal("fr", raised);
        }
        finally
        {
            (CultureInfo.DefaultThreadCurrentCulture, CultureInfo.DefaultThreadCurrentUICulture) = (culture, uiCulture);
            // Default cultures are process-wide, so they are put back above; KeepAlive keeps the
            // handler delegate reachable until here.
            GC.KeepAlive(changed);
        }
    }
}
