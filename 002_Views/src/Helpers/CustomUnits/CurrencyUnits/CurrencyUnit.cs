using System;
using Helpers.CustomUnits.Enums;
using UnitsNet;
using UnitsNet.Units;
using System.Linq;



namespace Helpers.CustomUnits.CurrencyUnits
{
    public readonly partial struct CurrencyUnit : IQuantity<CurrencyConverterUnit>
    {
        /// <summary>
        /// Built fresh on each read; each unit is named from GetCurrencyName, and the default enum
        /// value is left out.
        /// </summary>
        public QuantityInfo<CurrencyConverterUnit> QuantityInfo => new QuantityInfo<CurrencyConverterUnit>("Currency Converter",
Enum.GetValues(typeof(CurrencyConverterUnit)).Cast<CurrencyConverterUnit>().Where(e => e != default)
.Select(e => new UnitInfo<CurrencyConverterUnit>(e, e.GetCurrencyName(), BaseUnits.Undefined)).ToArray(),
CurrencyConverterUnit.USD,
Zero,
new BaseDimensions(0, 0, 0, 0, 0, 0, 0));

        QuantityInfo IQuantity.QuantityInfo { get; }

        public BaseDimensions Dimensions { get; }

        public CurrencyConverterUnit Unit { get; }

        Enum IQuantity.Unit { get; }

        QuantityValue IQuantity.Value { get; }

        public string Value { get; }

        /// <summary>
        /// Zero is in AED, while the base unit reported in QuantityInfo is USD.
        /// </summary>
        public static CurrencyUnit Zero => new CurrencyUnit("0", CurrencyConverterUnit.AED);

        private static bool _hasAbbreviationsDefined;


        public CurrencyUnit(string valueWithLetters, CurrencyConverterUnit unit) : this()
        {
            Unit = unit;
            Value = valueWithLetters;
        }

        public static string GetAbbrevieation(CurrencyConverterUnit unit)
        {
            return UnitAbbreviationsCache.Default.GetDefaultAbbreviation(unit);
        }

        /// <summary>
        /// Maps each currency to its enum name as the abbreviation, once per process; the flag is
        /// not synchronised, so concurrent first calls may both map.
        /// </summary>
        public static void InitCurrencyConverterSpecificCodes()
        {

            if (_hasAbbreviationsDefined)
                return;

            foreach (CurrencyConverterUnit currency in typeof(CurrencyConverterUnit).GetEnumValues())
            {
                UnitAbbreviationsCache.Default.MapUnitToAbbreviation(currency, currency.ToString());
            }

            _hasAbbreviationsDefined = true;
        }
    }

}
