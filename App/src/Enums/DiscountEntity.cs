/*
 * Which input of the discount calculator a value or action concerns.
 */
namespace Enums
{
    public enum DiscountEntity
    {
        OriginalPrice,
        Discount,
        AddedTax
    }
}
