/*
 * Exposes `CallInit` as a wrapper that runs the toolkit's `XCT.Init`.
 */
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer;
internal sealed class XCTInitCaller
{
    public void CallInit()
    {
        XCT.Init();
    }
}
