/*
 * Wraps a currency amount, kept as its original text, in the UnitsNet IQuantity interface. The
 * text is parsed as an invariant-culture decimal only when IQuantity.Value is read, and As and
 * Equals get their numbers through that path. ToString and GetAbbreviation read the abbreviations
 * that InitCurrencyConverterSpecificCodes maps into the shared UnitAbbreviationsCache.
 */
using System;
using Enums;
using UnitsNet;
using UnitsNet.Units;
using System.Linq;



namespace Helpers.CustomUnits.CurrencyUnits
{
    public readonly partial struct CurrencyUnit : IQuantity<CurrencyConverterUnit>
    {
        /// <summary>
        /// Rebuilt on each read: every enum value except the default one becomes a unit named by
        /// GetCurrencyName, with USD as the base unit and Zero as the zero value.
        /// </summary>
        public QuantityInfo<CurrencyConverterUnit> QuantityInfo => new QuantityInfo<CurrencyConverterUnit>("Currency Converter",
Enum.GetValues(typeof(CurrencyConverterUnit)).Cast<CurrencyConverterUnit>().Where(e => e != default)
.Select(e => new UnitInfo<CurrencyConverterUnit>(e, e.GetCurrencyName(), BaseUnits.Undefined)).ToArray(),
CurrencyConverterUnit.USD,
Zero,
BaseDimensions.Dimensionless);

        QuantityInfo IQuantity.QuantityInfo => QuantityInfo;

        public BaseDimensions Dimensions => BaseDimensions.Dimensionless;

        public CurrencyConverterUnit Unit { get; }

        Enum IQuantity.Unit => Unit;

        /// <summary>
        /// Invariant culture means "12.50" parses to 12.50 whatever the device locale; text that is
        /// not a decimal makes decimal.Parse throw.
        /// </summary>
        QuantityValue IQuantity.Value => decimal.Parse(Value, System.Globalization.CultureInfo.InvariantCulture);

        public string Value { get; }

        public static CurrencyUnit Zero => new CurrencyUnit("0", CurrencyConverterUnit.AED);

        /// <summary>
        /// Set once the abbreviations are mapped, so later calls to
        /// InitCurrencyConverterSpecificCodes return at once.
        /// </summary>
        private static bool _hasAbbreviationsDefined;

        /// <summary>
        /// Rates are not registered with UnitsNet (CurrencyConverterService fetches them), so only
        /// the same currency or a registered conversion function converts here.
        /// </summary>
        public CurrencyUnit ToUnit(CurrencyConverterUnit unit) =>
            unit == Unit ? this
            : UnitConverter.Default.TryGetConversionFunction<CurrencyUnit>(Unit, unit, out var conversion) ? (CurrencyUnit)conversion(this)
            : throw new NotImplementedException($"Can not convert {Unit} to {unit}.");

        IQuantity IQuantity.ToUnit(Enum unit) => ToUnit((CurrencyConverterUnit)unit);

        IQuantity<CurrencyConverterUnit> IQuantity<CurrencyConverterUnit>.ToUnit(CurrencyConverterUnit unit) => ToUnit(unit);

        /// <summary>
        /// Converts first, then parses the converted text; for the same unit this is just the
        /// parsed Value, e.g. "12.50" gives 12.5.
        /// </summary>
        public double As(CurrencyConverterUnit unit) => (double)((IQuantity)ToUnit(unit)).Value;

        double IQuantity.As(Enum unit) => As((CurrencyConverterUnit)unit);

        // No unit has base units, so no unit system matches.
        double IQuantity.As(UnitSystem unitSystem) => throw new ArgumentException("No units were found for the given UnitSystem.", nameof(unitSystem));

        IQuantity IQuantity.ToUnit(UnitSystem unitSystem) => throw new ArgumentException("No units were found for the given UnitSystem.", nameof(unitSystem));

        IQuantity<CurrencyConverterUnit> IQuantity<CurrencyConverterUnit>.ToUnit(UnitSystem unitSystem) => throw new ArgumentException("No units were found for the given UnitSystem.", nameof(unitSystem));

        /// <summary>
        /// Both sides are read in this instance's unit, so another currency needs a registered
        /// conversion; e.g. 10 and 10.4 USD with tolerance 0.5 differ by 0.4 and count as equal.
        /// </summary>
        public bool Equals(IQuantity other, IQuantity tolerance) =>
            other is CurrencyUnit currency && Math.Abs(As(Unit) - currency.As(Unit)) <= tolerance.As(Unit);

        public string ToString(IFormatProvider provider) => $"{Value} {GetAbbreviation(Unit)}";

        public string ToString(string format, IFormatProvider provider) => ToString(provider);


        public CurrencyUnit(string valueWithLetters, CurrencyConverterUnit unit) : this()
        {
            Unit = unit;
            Value = valueWithLetters;
        }

        public static string GetAbbreviation(CurrencyConverterUnit unit)
        {
            return UnitAbbreviationsCache.Default.GetDefaultAbbreviation(unit);
        }

        public static void InitCurrencyConverterSpecificCodes()
        {

            if (_hasAbbreviationsDefined)
                return;

            // Each enum value, the default one included, is abbreviated by its own name, so USD
            // renders as "USD".
            foreach (CurrencyConverterUnit currency in typeof(CurrencyConverterUnit).GetEnumValues())
            {
                UnitAbbreviationsCache.Default.MapUnitToAbbreviation(currency, currency.ToString());
            }

            _hasAbbreviationsDefined = true;
        }
    }

}
