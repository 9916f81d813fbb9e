/*
 * Five sizes from XS to XL, numbered 0 to 4, so comparisons follow size.
 */
namespace Cyvirex.Enums
{
    public enum Size
    {
        XS,
        S,
        M,
        L,
        XL
    }
}
