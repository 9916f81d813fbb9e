using System;
using UnitsNet;
using Enums;
using UnitsNet.Units;
using System.Linq;


#nullable enable

namespace Helpers.CustomUnits.NumberSystemUnits
{
    public readonly partial struct NumberSystem : IQuantity<NumberSystemUnit>
    {
        /// <summary>
        ///     The numeric value this quantity was constructed with.
        /// </summary>
        public string Value { get; }

        public NumberSystemUnit Unit { get; }

        Enum IQuantity.Unit => Unit;

        QuantityValue IQuantity.Value => ToBase10(Value, Unit.GetRadix());

        public UnitsNet.BaseDimensions Dimensions => BaseDimensions.Dimensionless;

        /// <summary>
        /// Builds a new info object on every read; the default enum value is left out of the unit
        /// list.
        /// </summary>
        public QuantityInfo<NumberSystemUnit> QuantityInfo => new QuantityInfo<NumberSystemUnit>("Number System",
    Enum.GetValues(typeof(NumberSystemUnit)).Cast<NumberSystemUnit>().Where(e => e != default)
    .Select(e => new UnitInfo<NumberSystemUnit>(e, string.Empty, BaseUnits.Undefined)).ToArray(),
    NumberSystemUnit.Decimal,
    Zero,
    BaseDimensions.Dimensionless);

        QuantityInfo IQuantity.QuantityInfo => QuantityInfo;

        /// <param name="valueWithLetters">The numeric value.</param>
        /// <param name="unit">The unit representation.</param>
        public NumberSystem(string valueWithLetters, NumberSystemUnit unit) : this()
        {

            Unit = unit;
            Value = valueWithLetters;
        }

        /// <summary>
        ///     Converts the decimal number to another base number system representation of unit
        /// </summary>
        /// <returns>New converted value</returns>
        private static string DecimalToArbitrarySystem(long decimalNumber, NumberSystemUnit numberSystemUnit)
        {
            long radix = numberSystemUnit.GetRadix();

            // A negative number is written as its magnitude after a minus sign.
            if (decimalNumber < 0)
                return "-" + DecimalToArbitrarySystem(-decimalNumber, numberSystemUnit);

            // Number of digits needed: for example 255 in base 16 gives ceil(log16 256) = 2. Zero
            // gives a length of 0, so Max keeps at least one slot.
            int arrayLength = (int)Math.Ceiling(Math.Log(decimalNumber + 1, radix));
            char[] digits = new char[Math.Max(arrayLength, 1)];

            int index = digits.Length;
            // Fills digits from the right: 255 in base 16 gives 255 % 16 = 15, 'F', then 15 gives
            // 'F', producing "FF".
            do
            {
                try
                {
                    digits[--index] = numberSystemUnit.GetBaseChars()[decimalNumber % radix];
                    decimalNumber /= numberSystemUnit.GetRadix();
                }
                catch (Exception)
                {
                    return Overflow(numberSystemUnit);
                }


            } while (decimalNumber > 0);

            // Returns only the slots that were written, starting at index.
            return new string(digits, index, digits.Length - index);
        }

        /// <summary>
        /// Tells the user that the number is beyond the range of the unit's number system, and
        /// gives the text shown in its place.
        /// </summary>
        private static string Overflow(NumberSystemUnit numberSystemUnit)
        {
            Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Overflow", $"Cannot calculate the input as it is beyond the range of {numberSystemUnit.ToString().ToLower()} number system", "OK");
            return "Overflow";
        }

        public static string GetAbbreviation(NumberSystemUnit unit)
        {
            return UnitAbbreviationsCache.Default.GetDefaultAbbreviation(unit);
        }

        /// <summary>
        /// Labels each unit "Base n", where n is the enum value plus one; this ties the enum
        /// ordering to the radix.
        /// </summary>
        public static void InitNumericalSystemSpecificCodes()
        {
            foreach (NumberSystemUnit unit in typeof(NumberSystemUnit).GetEnumValues())
            {
                UnitAbbreviationsCache.Default.MapUnitToAbbreviation(unit, $"Base {(int)unit + 1}");
            }

            // Call this before any conversion, because it registers the converter functions.
            RegisterDefaultConversion(UnitConverter.Default);
        }

        private static void RegisterDefaultConversion(UnitsNet.UnitConverter unitConverter)
        {
            var units = Enum.GetValues(typeof(NumberSystemUnit)).Cast<NumberSystemUnit>();
            foreach (var fromUnit in units)
            {
                foreach (var toUnit in units)
                {
                    // Registers every pair of units, self-conversion included; each one parses
                    // through long, then formats in the target base.
                    unitConverter.SetConversionFunction<NumberSystem>(fromUnit, toUnit, e =>
                    {
                        long decimalNumber;
                        try
                        {
                            decimalNumber = ToBase10(e.Value, ((int)fromUnit) + 1);
                        }
                        catch (OverflowException)
                        {
                            return new NumberSystem(Overflow(fromUnit), toUnit);
                        }
                        return new NumberSystem(DecimalToArbitrarySystem(decimalNumber, toUnit), toUnit);
                    });
                }
            }
        }

        /// <summary>
        /// Parses digits 0-9 and A-Z case-insensitively, with an optional leading '-'. For example
        /// "1F" in base 16 gives 15 + 1*16 = 31.
        /// </summary>
        private static long ToBase10(string number, int radix)
        {
            /* Get possible characters */
            const string allowedSymbols = @"0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            /* The radix must be at least 2 and at most the size of allowedSymbols
             * We only allow a radix of between 2 and 36 (as indicated by the possible letters to use)
             */
            if (radix < 2 || radix > allowedSymbols.Length)
                throw new ArgumentException("The radix must be >= 2 and <= " + allowedSymbols.Length);

            /* Handle empty string */
            if (string.IsNullOrEmpty(number)) return 0;

            long returnValue = 0;

            /* Track the place value of our position in the string */
            long multiplier = 1;

            /* Build the return value */
            for (var i = (number.Length - 1); i >= 0; i--)
            {
                /* Get the character, and convert it to uppercase for consistency */
                var c = char.ToUpperInvariant(number[i]);

                /* Check for -ve sign (will always be the first character) */
                if (i == 0 && c == '-')
                {
                    // The sign is reached last because the loop runs right to left; a lone "-"
                    // gives 0.
                    returnValue = -returnValue;
                    break;
                }

                /* Find the char in our list of allowed symbols */
                var charIndex = allowedSymbols.IndexOf(c);

                /* Check for a badly formed number - things like "-", "+" (depending on implementation), "/", "$", ".", "%", etc -
                 * or a digit that the radix does not have, such as 9 in binary */
                if (charIndex == -1 || charIndex >= radix)
                    throw new ArgumentException("Invalid character in the arbitrary numeral system number", nameof(number));

                /* All good, add the value. The place value grows only when a digit needs it, and
                 * past the range of a long either step throws an OverflowException. */
                if (i < number.Length - 1)
                    multiplier = checked(multiplier * radix);
                returnValue = checked(returnValue + charIndex * multiplier);
            }

            return returnValue;
        }
    }
}
