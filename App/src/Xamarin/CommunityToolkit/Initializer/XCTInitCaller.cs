/*
 * Wraps the Xamarin Community Toolkit's XCT.Init call in an instance method.
 */
namespace Xamarin.CommunityToolkit.Initializer
{
    sealed internal class XCTInitCaller
    {
        public XCTInitCaller()
        {
        }
        public void CallInit()
        {
            Xamarin.CommunityToolkit.Helpers.XCT.Init();
        }
    }
}
