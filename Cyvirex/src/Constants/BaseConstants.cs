/*
 * Exposes one shared interval, the integer 5, as a read-only property.
 */
namespace Cyvirex.Constants
{
	public static class BaseConstants
	{
        public static int PhraseTimeInterval => 5;
	}
}
