/*
 * Gear, Help or both, numbered 1 to 3; zero matches no member.
 */
namespace Cyvirex.Enums
{
    public enum Pagehead
    {
        Gear = 1,
        HelpAndGear = 2,
        Help = 3
    }
}
