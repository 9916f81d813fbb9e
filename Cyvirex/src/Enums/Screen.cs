/*
 * Light or dark screen appearance; Light is zero, the default.
 */
namespace Cyvirex.Enums
{
    public enum Screen
    {
        Light,
        Dark
    }
}
