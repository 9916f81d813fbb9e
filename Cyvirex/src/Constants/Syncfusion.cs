/*
 * Holds the Syncfusion license key as a compile-time string constant.
 */
namespace Cyvirex.Constants
{
    public static class Syncfusion
    {
        public const string License = "YOUR_SYNCFUSION_LICENSE_KEY";
    }
}
