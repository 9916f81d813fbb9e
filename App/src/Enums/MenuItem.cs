namespace Enums
{
    /// <summary>
    /// Stored as ints in the favourites set, so members are only ever added at the end.
    /// </summary>
    public enum MenuItem
    {
        ArithmeticCalculator,
        Discount,
        Interest,
        SplitBill,
        BMI,
        Age,
        Mass,
        Temperature,
        Speed,
        Time,
        CurrencyConverter,
        Area,
        Density,
        Length,
        Volume,
        Acceleration,
        Bitrate,
        Capacitance,
        Data,
        ElectricCurrent,
        Energy,
        Entropy,
        Force,
        NumberSystem,
        Power,
        Pressure,
        Torque
    }
}
