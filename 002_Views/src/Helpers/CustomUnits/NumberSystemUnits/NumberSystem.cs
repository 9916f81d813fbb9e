using System;
using UnitsNet;
using Helpers.CustomUnits.Enums;
using UnitsNet.Units;


namespace Helpers.CustomUnits.NumberSystemUnits
{
    public readonly partial struct NumberSystem : IQuantity<NumberSystemUnit>
    {
        /// <summary>
        /// Zero is the string "0" in the Decimal unit.
        /// </summary>
        public static NumberSystem Zero => new NumberSystem("0", NumberSystemUnit.Decimal);
    }
}
