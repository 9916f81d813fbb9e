/*
 * On/off setting numbered from 1, so a default zero matches neither member.
 */
namespace Cyvirex.Enums
{
    public enum OnOff
    {
        On = 1,
        Off = 2
    }
}
