/*
 * Checks that a GBP to JPY conversion from the app's own service after launch uses the rates.json
 * table in the test output folder, and that launch posted start data to the stub server.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using Enums;
using Microsoft.Extensions.DependencyInjection;
using Services.CurrencyConverterServices;
using Stubs.Device;
using Xunit;

public class ServerTests
{
    [Fact]
    public async Task CurrencyRateComesFromTheServersTable()
    {
        using var phone = new Phone();
        phone.Launch();
        var service = phone.Services.GetRequiredService<CurrencyConverterService>();

        var model = await service.CalculateCurrencyConversionRate(CurrencyConverterUnit.GBP, CurrencyConverterUnit.JPY);

        using var table = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "rates.json")));
        var rates = table.RootElement.GetProperty("rates");
        // The multiplier must equal the JPY rate over the GBP rate, to six decimal places.
        Assert.Equal(rates.GetProperty("jpy").GetDecimal() / rates.GetProperty("gbp").GetDecimal(), model.Multiplier, 6);
        Assert.Contains(phone.Server.Requests, r => r.StartsWith("POST /api/PostStartData"));
    }
}
