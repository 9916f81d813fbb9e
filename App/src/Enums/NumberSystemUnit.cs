namespace Enums
{
    /// <summary>
    /// The value plus one is the radix, as GetRadix returns it.
    /// </summary>
    public enum NumberSystemUnit
    {
        Undefined = 0,
        Binary = 1,
        Ternary,
        Quaternary,
        Quinary,
        Senary,
        Septernary,
        Octal,
        Nonary,
        Decimal,
        Undecimal,
        Duodecimal,
        Tridecimal,
        Tetradecimal,
        Pentadecimal,
        Hexadecimal,
        Heptadecimal,
        Octodecimal,
        Enneadecimal,
        Vigesimal
    }
}
