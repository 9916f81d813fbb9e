/*
 * Interest calculator inputs: principal, rate, period and compounding frequency.
 */
namespace Enums
{
    public enum InterestEntity
    {
        PrincipalValue,
        InterestRate,
        TimePeriod,
        CompoundFrequency
    }
}
