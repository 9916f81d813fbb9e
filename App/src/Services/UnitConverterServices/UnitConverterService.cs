using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Enums;
using Helpers.CustomUnits.CurrencyUnits;
using Helpers.CustomUnits.NumberSystemUnits;
using Services.CurrencyConverterServices;
using UnitsNet;

namespace Services.UnitConverterServices
{
    /// <summary>
    /// Lists the units of a unit enum and converts values between them: UnitsNet units directly,
    /// number systems through NumberSystem, and currencies at the CurrencyConverterService rate.
    /// A unit's id is its index in the list, Undefined left out.
    /// </summary>
    public class UnitConverterService
    {
        private readonly CurrencyConverterService _currencyConverterService;

        public UnitConverterService(CurrencyConverterService currencyConverterService)
        {
            _currencyConverterService = currencyConverterService;
        }

        /// <summary>
        /// True while a currency rate is fetched over the network, false when it ends.
        /// </summary>
        public event EventHandler<bool> OnFetchingCurrencyData
        {
            add => _currencyConverterService.OnFetchingCurrencyData += value;
            remove => _currencyConverterService.OnFetchingCurrencyData -= value;
        }

        public IEnumerable<string> GetSIUnitAndNameById(Type unitEnumType) =>
            GetUnits(unitEnumType).Select(e => $"{GetSIUnit(e)} - {GetName(e)}");

        public Enum GetUnitById(Type unitEnumType, int id) => GetUnits(unitEnumType).ElementAt(id);

        public int GetIdByUnit(Enum unit) => GetUnits(unit.GetType()).IndexOf(unit);

        /// <summary>
        /// The unit the quantity declares as its base: kg for mass, USD, decimal.
        /// </summary>
        public Enum GetBaseUnit(Type unitEnumType)
        {
            var unit = GetUnitById(unitEnumType, 0);
            return unit switch
            {
                CurrencyConverterUnit currency => new CurrencyUnit("0", currency).QuantityInfo.BaseUnitInfo.Value,
                NumberSystemUnit numberSystem => new NumberSystem("0", numberSystem).QuantityInfo.BaseUnitInfo.Value,
                _ => Quantity.From(0, unit).QuantityInfo.BaseUnitInfo.Value
            };
        }

        public string GetSIUnit(Enum unit) => unit switch
        {
            CurrencyConverterUnit currency => CurrencyUnit.GetAbbreviation(currency),
            NumberSystemUnit numberSystem => NumberSystem.GetAbbreviation(numberSystem),
            _ => UnitAbbreviationsCache.Default.GetDefaultAbbreviation(unit)
        };

        /// <summary>
        /// Converts the typed value. Message is the currency service's note (rate date or failure)
        /// and null for other units; a currency without a rate gives an empty value.
        /// </summary>
        public async ValueTask<(string Value, string Message)> ConvertAsync(string value, Enum fromUnit, Enum toUnit)
        {
            switch (fromUnit)
            {
                case NumberSystemUnit numberSystemUnit:
                    return (new NumberSystem(value, numberSystemUnit).ToUnit((NumberSystemUnit)toUnit).Value, null);

                case CurrencyConverterUnit:
                    var rate = await _currencyConverterService.CalculateCurrencyConversionRate(fromUnit, toUnit);
                    return (rate.Multiplier == 0 ? string.Empty : Format(decimal.Parse(value, CultureInfo.InvariantCulture) * rate.Multiplier), rate.Message);

                default:
                    return (Format(UnitConverter.Convert(double.Parse(value, CultureInfo.InvariantCulture), fromUnit, toUnit)), null);
            }
        }

        private static List<Enum> GetUnits(Type unitEnumType) =>
            Enum.GetValues(unitEnumType).Cast<Enum>().Where(e => Convert.ToInt32(e) != 0).ToList();

        private static string GetName(Enum unit) => unit switch
        {
            CurrencyConverterUnit currency => currency.GetCurrencyName(),
            NumberSystemUnit numberSystem => numberSystem.ToString(),
            _ => Regex.Replace(Quantity.GetUnitInfo(unit).PluralName, "(?<=[a-z])(?=[A-Z])", " ")
        };

        private static string Format(double value) => value.ToString("0.########", CultureInfo.InvariantCulture);

        private static string Format(decimal value) => value.ToString("0.########", CultureInfo.InvariantCulture);
    }
}
