/*
 * The two kinds of menu entry: calculators and converters.
 */
namespace Enums
{
    public enum CalculatorCategory
    {
        Calculators,
        Converters
    }
}
