/*
 * Registers app-wide UI resources on top of the base service's. On Android the three default font
 * keys map to Roboto faces and on other platforms to SF UI Text faces. The size and layout
 * overrides add no resources of their own beyond the base ones.
 */
using Constants;
using Cyvirex.Helpers.ResourceSetter;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.BaseResourceServices;
using Xamarin.Forms;

namespace Services.AppResourceServices
{
    public class AppResourceService : BaseResourceService
    {
        public AppResourceService(BaseConfigService baseConfigService) : base(baseConfigService)
        {
        }

        public void Init()
        {
            // The order matters only if later setters depend on earlier ones.
            SetFontsSize();
            SetLayouts();
            SetFontsName();
        }

        public override void SetFontsName()
        {
            base.SetFontsName();
            // The medium key maps to Roboto Medium on Android but to the SF UI Text Semibold face
            // elsewhere.
            Helper.SetResources(
                (AppFonts.DefaultRegular, Device.RuntimePlatform == "Android" ? "RobotoRegular" : "SFUITextRegular"),
                (AppFonts.DefaultMedium, Device.RuntimePlatform == "Android" ? "RobotoMedium" : "SFUITextSemibold"),
                (AppFonts.DefaultBold, Device.RuntimePlatform == "Android" ? "RobotoBold" : "SFUITextBold"));
        }

        public override void SetFontsSize()
        {
            base.SetFontsSize();
            // Passes no key–value pairs, so only the resources set by the base call apply.
            Helper.SetResources();
        }

        public override void SetLayouts()
        {
            base.SetLayouts();
            Helper.SetResources();
        }
    }
}
