/*
 * Drives the Split Bill page with text commands on a stubbed phone: each test opens the page from
 * the menu, types a total into entry 1, adds people through the popup and reads shares,
 * contributions and Complete or Incomplete from the returned screen text.
 */
using Stubs.Device;
using Xunit;

public class SplitBillTests
{
    static Phone OpenSplitBill()
    {
        var phone = new Phone();
        phone.Launch();
        phone.Do("tap Menu");
        phone.Do("tap Split Bill");
        return phone;
    }

    // The popup's entry comes after the total and the entries of those already added.
    static string AddPerson(Phone phone, string name, int added)
    {
        phone.Do("tap Add Person");
        // Entry 1 is the total and each person added takes the next entry, so with two people
        // added the popup's name entry is entry 4.
        phone.Do($"type {added + 2} {name}");
        return phone.Do("tap OK");
    }

    [Fact]
    public void EqualSplitGivesEachTheSameShare()
    {
        using var phone = OpenSplitBill();
        phone.Do("type 1 90");
        AddPerson(phone, "Ann", 0);
        AddPerson(phone, "Ben", 1);
        var screen = AddPerson(phone, "Cid", 2);

        Assert.Contains("[2] entry \"\" = \"30.00\"", screen);
        // Splitting 90 three ways gives 30.00 in each person's entry, here Ann's at entry 2 and
        // Cid's at entry 4.
        Assert.Contains("[4] entry \"\" = \"30.00\"", screen);
        Assert.Contains("Cid contributed USD 30.00", screen);
        Assert.Contains("Ann USD 30.00", screen);
        Assert.Contains("Complete", screen);
        Assert.DoesNotContain("Incomplete", screen);
    }

    [Fact]
    public void PercentagesAreTakenOfTheTotal()
    {
        using var phone = OpenSplitBill();
        phone.Do("tap Equal");
        phone.Do("type 1 200");
        AddPerson(phone, "Ann", 0);
        AddPerson(phone, "Ben", 1);
        AddPerson(phone, "Cid", 2);
        // After the Equal tap, these are taken as percentages of 200: 50, 30 and 20 percent give
        // 100, 60 and 40.
        phone.Do("type 2 50");
        phone.Do("type 3 30");
        var screen = phone.Do("type 4 20");

        Assert.Contains("Ann contributed USD 100.00", screen);
        Assert.Contains("Ben contributed USD 60.00", screen);
        Assert.Contains("Cid contributed USD 40.00", screen);
        Assert.DoesNotContain("Incomplete", screen);
    }

    [Fact]
    public void TypedAmountsShortOfTheTotalAreIncomplete()
    {
        using var phone = OpenSplitBill();
        phone.Do("tap Equal");
        phone.Do("tap Percentage");
        phone.Do("type 1 100");
        AddPerson(phone, "Ann", 0);
        AddPerson(phone, "", 1);
        // The empty name adds nobody, so Ben is still the second person and his popup entry is
        // entry 3.
        AddPerson(phone, "Ben", 1);
        phone.Do("type 2 50");
        var screen = phone.Do("type 3 30");

        // The typed 50 and 30 sum to 80, short of the total of 100, and with only two people there
        // is no entry 4.
        Assert.Contains("USD 80.00", screen);
        Assert.Contains("Incomplete", screen);
        Assert.DoesNotContain("[4] entry", screen);
    }

    [Fact]
    public void ChosenCurrencyShowsOnThePage()
    {
        using var phone = OpenSplitBill();
        phone.Do("tap Select Currency");
        var screen = phone.Do("tap EUR - Euro");

        Assert.DoesNotContain("== popup", screen);
        Assert.Contains("EUR", screen);
        Assert.DoesNotContain("USD", screen);
    }
}
