/*
 * Runs calculator screens on the Phone by tapping keys by their labels or icon codes and matching
 * the last screen text. Open either stays on the Calculator tab or opens a named calculator from
 * the Menu tab. The tests cover operator precedence, thousands separators, powers, a comma-decimal
 * culture, the division-by-zero alert, and the Discount, Interest and BMI screens.
 */
using System.Globalization;
using Stubs.Device;
using Xunit;

public class CalculatorTests
{
    /// <summary>Taps each key in turn and returns the last screen.</summary>
    static string Tap(Phone phone, params string[] keys)
    {
        var screen = "";
        foreach (var key in keys)
            screen = phone.Do("tap " + key);
        return screen;
    }

    static Phone Open(string calculator)
    {
        var phone = new Phone();
        phone.Launch();
        // Null keeps the phone on the Calculator tab it launches on.
        if (calculator != null)
        {
            phone.Do("tap Menu");
            phone.Do("tap " + calculator);
        }
        return phone;
    }

    [Fact]
    public void CalculatorKeepsPrecedenceSeparatorsAndPowers()
    {
        using var phone = Open(null);

        // Multiplication binds first: 3x4 = 12, plus 12 gives 24.
        Assert.Contains("12+3x4\n24\n", Tap(phone, "1", "2", "+", "3", "\\uF00D", "4", "="));
        // The input 1234.5 is shown grouped as 1,234.5 and the sum as 1,235.5.
        Assert.Contains("1,234.5+1\n1,235.5\n", Tap(phone, "AC", "1", "2", "3", "4", ".", "5", "+", "1", "="));
        // (2+3) = 5, squared gives 25.
        Assert.Contains("(2+3)^2\n25\n", Tap(phone, "AC", "(", "2", "+", "3", ")", "\\uF077", "2", "="));
    }

    [Fact]
    public void ResultKeepsItsDecimalPointInACommaCulture()
    {
        using var phone = Open(null);
        // The phone's main thread is the test's own, which Do runs the app on.
        var culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // Under de-DE, 7÷2 = 3.5 must still print with a point rather than as 3,5.
            Assert.Contains("7÷2\n3.5\n", Tap(phone, "7", "\\uF529", "2", "="));
        }
        finally
        {
            // Restored in finally so the changed culture does not leak into later code on this
            // thread.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void DivisionByZeroAlertClosesOnOk()
    {
        using var phone = Open(null);

        // 5÷0 raises the alert instead of showing a result.
        Assert.Contains("== popup SimpleAlert\nInvalid equation", Tap(phone, "5", "\\uF529", "0", "="));
        var screen = phone.Do("tap OK");
        Assert.DoesNotContain("popup", screen);
        Assert.DoesNotContain("crash", screen);
        Assert.Contains("== HeadingFooterPage", screen);
    }

    [Fact]
    public void DiscountShowsSavedAndTaxedFinalPrice()
    {
        using var phone = Open("Discount");

        // A field is selected by tapping its value ("0%" is the first field still empty).
        var screen = Tap(phone, "2", "00", "0%", "1", "5", "0%", "5");
        // 200 with 15% off saves 30, leaving 170; 5% tax on 170 gives 178.5.
        Assert.Contains("Amount Saved\\n30\nFinal Price\\n178.5\n", screen);
    }

    [Fact]
    public void InterestSimpleThenCompoundMonthly()
    {
        using var phone = Open("Interest");

        // 1 00 00 then backspace types 1000: a lone "0" key would hit an empty field's value.
        var screen = Tap(phone, "1", "00", "00", "\\uF55A", "0%", "5", "0", "3");
        // Simple interest: 1000 × 5% × 3 = 150, so the final value is 1150.
        Assert.Contains("Total Interest\\n150\nFinal Value\\n1150\n", screen);

        // Tapping Simple switches to compounding; the 0 then selects the empty frequency field and
        // 12 is typed into it.
        screen = Tap(phone, "Simple", "0", "1", "2");
        // Monthly compounding: 1000 × (1 + 0.05/12)^36 ≈ 1161.47, so the interest is 161.47.
        Assert.Contains("Frequency\\n12\nTotal Interest\\n161.47\nFinal Value\\n1161.47\n", screen);
    }

    [Fact]
    public void BmiMetricClassAndNoResultWithoutWeight()
    {
        using var phone = Open("BMI");

        phone.Do("type 1 175");
        // 175 cm and 70 kg give 70 ÷ 1.75² ≈ 22.86, shown as 22.9 in the Normal class.
        Assert.Contains("Result\n22.9\nBMI\nNormal\n", phone.Do("type 2 70"));
        // Clearing the weight leaves the result empty instead of showing a value.
        Assert.Contains("Result\nBMI\nMore Information", phone.Do("type 2 "));
    }
}
