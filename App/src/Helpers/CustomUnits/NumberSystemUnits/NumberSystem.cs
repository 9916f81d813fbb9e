/*
 * Second half of NumberSystem: conversion, comparison and text output. ToUnit, As and Equals look
 * up the per-pair functions that InitNumericalSystemSpecificCodes registers on
 * UnitConverter.Default, so they work only after that call has registered them.
 */
using System;
using UnitsNet;
using Enums;
using UnitsNet.Units;


namespace Helpers.CustomUnits.NumberSystemUnits
{
    public readonly partial struct NumberSystem : IQuantity<NumberSystemUnit>
    {
        /// <summary>
        /// Zero uses the Decimal unit, which QuantityInfo also names as the base unit.
        /// </summary>
        public static NumberSystem Zero => new NumberSystem("0", NumberSystemUnit.Decimal);

        /// <summary>
        /// Uses the conversion functions InitNumericalSystemSpecificCodes registers.
        /// </summary>
        public NumberSystem ToUnit(NumberSystemUnit unit) =>
            (NumberSystem)UnitConverter.Default.GetConversionFunction<NumberSystem>(Unit, unit)(this);

        IQuantity IQuantity.ToUnit(Enum unit) => ToUnit((NumberSystemUnit)unit);

        IQuantity<NumberSystemUnit> IQuantity<NumberSystemUnit>.ToUnit(NumberSystemUnit unit) => ToUnit(unit);

        /// <summary>
        /// The number is the same in every base, so this is its value.
        /// </summary>
        public double As(NumberSystemUnit unit) => (double)((IQuantity)ToUnit(unit)).Value;

        double IQuantity.As(Enum unit) => As((NumberSystemUnit)unit);

        // No unit has base units, so no unit system matches.
        double IQuantity.As(UnitSystem unitSystem) => throw new ArgumentException("No units were found for the given UnitSystem.", nameof(unitSystem));

        IQuantity IQuantity.ToUnit(UnitSystem unitSystem) => throw new ArgumentException("No units were found for the given UnitSystem.", nameof(unitSystem));

        IQuantity<NumberSystemUnit> IQuantity<NumberSystemUnit>.ToUnit(UnitSystem unitSystem) => throw new ArgumentException("No units were found for the given UnitSystem.", nameof(unitSystem));

        /// <summary>
        /// Both numbers are converted to this instance's unit and read as base-10 values, so "FF"
        /// in base 16 and "255" in base 10 compare as equal with zero tolerance.
        /// </summary>
        public bool Equals(IQuantity other, IQuantity tolerance) =>
            other is NumberSystem number && Math.Abs(As(Unit) - number.As(Unit)) <= tolerance.As(Unit);

        /// <summary>
        /// Prints the digits with the "Base n" abbreviation, n being the unit's enum number plus
        /// one.
        /// </summary>
        public string ToString(IFormatProvider provider) => $"{Value} {GetAbbreviation(Unit)}";

        public string ToString(string format, IFormatProvider provider) => ToString(provider);
    }
}
