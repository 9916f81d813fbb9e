using Cyvirex.Constants;
using FFImageLoading;
using Xamarin.Forms;
using FFImageLoading.Svg.Forms;
using Xamarin.CommunityToolkit.Markup;

namespace Cyvirex.Templates.SVG
{
    public class SvgInFrame : Frame
    {
        public SvgInFrame(string iconName) : base()
        {
            BackgroundColor = Color.Transparent;
            HasShadow = false;

            // Width follows the SvgIconWidthRequest dynamic resource, so it tracks runtime changes
            // to that resource.
            this.Padding(9)
                .DynamicResource(WidthRequestProperty, BaseLayouts.SvgIconWidthRequest);

            // iconName is an application resource key whose value is the embedded SVG resource
            // path. A missing key throws KeyNotFoundException.
            Content = new SvgCachedImage
            {
                Source = SvgImageSource.FromResource(Application.Current.Resources[iconName]!.ToString()),
            };
        }
    }
}
