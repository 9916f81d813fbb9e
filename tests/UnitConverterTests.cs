/*
 * Opens converter pages from the menu on a stubbed phone and checks the screen text: mass in both
 * directions and favorites, number bases with digit filtering, sign and overflow handling, and a
 * currency rate fetched once from the stub server.
 */
using System;
using System.Linq;
using Enums;
using Helpers.CustomUnits.NumberSystemUnits;
using Stubs.Device;
using Xunit;

public class UnitConverterTests
{
    static Phone OpenConverter(string tile)
    {
        var phone = new Phone();
        phone.Launch();
        phone.Do("tap Menu");
        phone.Do("tap " + tile);
        return phone;
    }

    [Fact]
    public void MassConvertsBothWaysAndStarsAsFavorite()
    {
        using var phone = OpenConverter("Mass");
        phone.Do("tap cg");
        phone.Do("tap lb - Pounds");
        Assert.Contains("2.20462262", phone.Do("tap 1"));

        // Tapping the shown result turns the conversion round, so 1 now gives the reciprocal: 1 /
        // 2.20462262 ≈ 0.45359237.
        phone.Do("tap 2.20462262");
        phone.Do("tap AC");
        Assert.Contains("0.45359237", phone.Do("tap 1"));

        phone.Do("tap \\uF005");
        phone.Do("back");
        Assert.Contains("Mass", phone.Do("tap Favorites"));
    }

    [Fact]
    public void NumberSystemConvertsBasesAndDisablesInvalidDigits()
    {
        using var phone = OpenConverter("Number System");
        // A is not a decimal digit, so the tap leaves the screen unchanged.
        Assert.Equal(phone.Screen(), phone.Do("tap A"));
        phone.Do("tap 2");
        phone.Do("tap 5");
        // 255 in binary is 11111111, and in hexadecimal it is FF.
        Assert.Contains("11111111", phone.Do("tap 5"));

        phone.Do("tap Base 2");
        Assert.Contains("FF", phone.Do("tap Base 16 - Hexadecimal"));

        // The input turns binary: its value is kept and the digits 2-9 no longer type.
        phone.Do("tap Base 10");
        phone.Do("tap Base 2 - Binary");
        var screen = phone.Do("tap 7");
        Assert.Contains("11111111", screen);
        Assert.DoesNotContain("111111117", screen);
    }

    [Fact]
    public void NumberSystemRefusesForeignDigitsKeepsTheSignAndReportsOverflow()
    {
        using var phone = OpenConverter("Number System");
        Assert.Throws<ArgumentException>(() => new NumberSystem("102", NumberSystemUnit.Binary).ToUnit(NumberSystemUnit.Decimal));
        Assert.Equal("-255", new NumberSystem("-FF", NumberSystemUnit.Hexadecimal).ToUnit(NumberSystemUnit.Decimal).Value);

        // Both past the largest long, 9223372036854775807: the second must not wrap around to a number.
        var screen = "";
        foreach (var digit in "98765432109876543210")
            screen = phone.Do("tap " + digit);
        // The typed digits stay on screen with Overflow under them, and an alert is raised.
        Assert.Contains("98765432109876543210\nOverflow\n", screen);
        Assert.Contains("== alert: Overflow", screen);
    }

    [Fact]
    public void CurrencyUsesTheRateOnceFetchedAndReportsNoConnection()
    {
        using var phone = OpenConverter("Currency Converter");
        phone.Do("tap AED");
        phone.Do("tap EUR - Euro");
        Assert.Contains("4.613", phone.Do("tap 5"));
        // Exactly one GET for the EUR table may appear, so the rate is fetched once and then
        // reused.
        Assert.Single(phone.Server.Requests, r => r.StartsWith("GET") && r.Contains("usd/eur.min.json"));

        phone.Do("network off");
        phone.Do("tap EUR");
        // With the network off, switching to GBP shows the connection message instead of a result.
        Assert.Contains("There is a problem with your internet connection", phone.Do("tap GBP - British Pound Sterling"));
    }
}
