/*
 * Supported languages; English is zero, so it is the default.
 */
namespace Cyvirex.Enums
{
    public enum Language
    {
        English,
        French
    }
}
