/*
 * The two equation areas, top and bottom.
 */
namespace Enums
{
    public enum EquationArea
    {
        Top,
        Bottom
    }
}
