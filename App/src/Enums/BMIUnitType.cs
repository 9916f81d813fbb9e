/*
 * Measurement systems the BMI calculator offers: metric and two imperial variants.
 */
namespace Enums
{
    public enum BMIUnitType
    {
        Metric,
        ImperialPound,
        ImperialStone
    }
}
