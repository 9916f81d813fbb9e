/*
 * Drives the age calculator on a scripted Phone: each test launches the app, opens the Age screen
 * from the Menu tab, then taps and picks by label and reads the rendered screen text back. The
 * first test lays the page out at a phone-sized width and checks that its blocks stack vertically.
 * It then checks the age, running totals, time to the next birthday and the calendar intent. The
 * second test checks that a month and year chosen in the date picker's header move its calendar.
 */
using System;
using System.Linq;
using Stubs.Device;
using Xamarin.Forms;
using Xunit;

public class AgeTests
{
    static Phone OpenAge()
    {
        var phone = new Phone();
        phone.Launch();
        phone.Do("tap Menu");
        phone.Do("tap Age");
        return phone;
    }

    [Fact]
    public void AgeTotalsNextBirthdayAndCalendarEvent()
    {
        using var phone = OpenAge();
        // On a phone-wide screen the three blocks stand one above the other.
        var blocks = phone.RunOnMain(() =>
        {
            // The last page on the stack is the Age page just opened; laying it out at 392 by 850
            // gives the flex layout's children real bounds to compare.
            var page = Application.Current.MainPage.Navigation.NavigationStack.Last();
            page.Layout(new Rectangle(0, 0, 392, 850));
            return page.Descendants().OfType<FlexLayout>().First().Children.Select(block => block.Bounds).ToArray();
        });
        Assert.Equal(3, blocks.Length);
        Assert.All(blocks, block => Assert.Equal(blocks[0].X, block.X));
        Assert.True(blocks[0].Bottom <= blocks[1].Y && blocks[1].Bottom <= blocks[2].Y);

        phone.Do("tap Date of Birth");
        phone.Do("pick 1 1990-05-15");
        phone.Do("tap OK");
        phone.Do("tap Current Date");
        phone.Do("pick 1 2026-12-13");
        var screen = phone.Do("tap OK");

        Assert.Contains("May 15, 1990\n", screen);
        Assert.Contains("December 13, 2026\n", screen);
        // From 1990-05-15 to 2026-12-13: 36 years reach 2026-05-15, 6 months reach 2026-11-15,
        // then 15 days left in November plus 13 give 28 days.
        Assert.Contains("36\nYears\n6\nMonths\n28\nDays\n", screen);
        // Totals for the same span: 36×12+6 = 438 months, 13,361 days ÷ 7 = 1,908 whole weeks,
        // then 13,361×24 hours, ×60 minutes and ×60 seconds.
        foreach (var total in new[] { "438", "1,908", "13,361", "320,664", "19,239,840", "1,154,390,400" })
            Assert.Contains("\n" + total + "\n", screen);
        // The next birthday, 2027-05-15, is 5 months and 2 days after 2026-12-13 and falls on a
        // Saturday.
        Assert.Contains("5\nMonths\n2\nDays\nSaturday", screen);

        // The expected start is local midnight on the birth date, using that date's own UTC offset
        // so a daylight-saving difference from today does not shift it.
        var birth = new DateTimeOffset(new DateTime(1990, 5, 15), TimeZoneInfo.Local.GetUtcOffset(new DateTime(1990, 5, 15)));
        var intent = phone.Do("tap \\uF271");
        Assert.Contains("act=android.intent.action.INSERT", intent);
        Assert.Contains("beginTime=" + birth.ToUnixTimeSeconds(), intent);
        Assert.Contains("rrule=FREQ=YEARLY", intent);
    }

    [Fact]
    public void MonthAndYearChosenInTheHeaderMovesTheCalendar()
    {
        using var phone = OpenAge();
        phone.Do("tap Date of Birth");
        phone.Do("pick 1 1990-05-15");
        phone.Do("tap May 1990");
        phone.Do("pick 2 August");
        phone.Do("pick 3 2001");

        var screen = phone.Do("tap Done");
        // Day 15 is kept when month and year change, and the header line under the picker names
        // the new month.
        Assert.Contains("[1] calendar \"\" = \"2001-08-15\"\nAugust 2001\n", screen);
        Assert.Contains("August 15, 2001\n", phone.Do("tap OK"));
    }
}
