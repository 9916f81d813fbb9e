/*
 * Identifies an Android channel; None comes first, so it is the default value.
 */
namespace Cyvirex.Enums
{
    public enum AndroidChannelId
    {
        None,
        Channel1,
        Channel2
    }
}
