/*
 * Ways to split a bill: equally, by percentage or by amount.
 */
namespace Enums
{
    public enum SplitBillType
    {
        Equal,
        Percentage,
        Amount
    }
}
