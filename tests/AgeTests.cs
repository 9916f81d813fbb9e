using System;
using Stubs.Device;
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
        phone.Do("tap Date of Birth");
        phone.Do("pick 1 1990-05-15");
        phone.Do("tap OK");
        phone.Do("tap Current Date");
        phone.Do("pick 1 2026-12-13");
        var screen = phone.Do("tap OK");

        Assert.Contains("May 15, 1990\n", screen);
        Assert.Contains("December 13, 2026\n", screen);
        Assert.Contains("36\nYears\n6\nMonths\n28\nDays\n", screen);
        foreach (var total in new[] { "438", "1,908", "13,361", "320,664", "19,239,840", "1,154,390,400" })
            Assert.Contains("\n" + total + "\n", screen);
        Assert.Contains("5\nMonths\n2\nDays\nSaturday", screen);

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
        Assert.Contains("[1] calendar \"\" = \"2001-08-15\"\nAugust 2001\n", screen);
        Assert.Contains("August 15, 2001\n", phone.Do("tap OK"));
    }
}
