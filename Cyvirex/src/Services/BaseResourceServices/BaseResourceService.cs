/*
 * Derives size and scale values from the device display and the user's FontSize setting, then
 * pushes font names, font sizes and layout values into shared resources keyed by BaseFonts and
 * BaseLayouts. Init runs SetDeviceInfo before the other setters because SetFontsSize and
 * SetLayouts read DevWidth, Fs and Ms. Controls such as BorderlessEntry bind to these keys as
 * dynamic resources.
 */
using Cyvirex.Constants;
using Cyvirex.Enums;
using System;

using Xamarin.Essentials;
using Xamarin.Forms;

using Size = Cyvirex.Enums.Size;


namespace Cyvirex.Services.BaseResourceServices
{
  public class BaseResourceService
  {
    readonly BaseConfigServices.BaseConfigService _baseConfigService;
    public BaseResourceService(BaseConfigServices.BaseConfigService baseConfigService)
    {
      _baseConfigService = baseConfigService;
    }


    #region Overrides of Object

    /// <summary>
    /// FontSize comes from the config service, so that service should be initialized first; with
    /// its default of 0, Fs would be 0 and Ms 0.9, making every Fs-scaled size zero.
    /// </summary>
    internal void Init()
    {
      SetDeviceInfo();
      SetFontsSize();
      SetLayouts();
      SetFontsName();
    }


    #endregion

    #region Units
    /// <summary>
    /// Height in device-independent units as if the device were held upright, because in landscape
    /// the width and height are swapped. For example, 1080 by 2340 pixels at density 2.75 gives 850
    /// in either orientation.
    /// </summary>
    public int DeviceHeight =>
        DeviceDisplay.MainDisplayInfo.Orientation != DisplayOrientation.Landscape ?
        (int)(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density) :
        (int)(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density);

    /// <summary>
    /// Upright width in device-independent units; the same screen gives 392 in either orientation,
    /// and this value drives the DevWidth bucket.
    /// </summary>
    public int DeviceWidth =>
        DeviceDisplay.MainDisplayInfo.Orientation != DisplayOrientation.Landscape ?
        (int)(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density)
      : (int)(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density);

    public bool DevIsIos => Device.RuntimePlatform == Device.iOS;
    public bool DevIsPhone => DeviceInfo.Idiom == DeviceIdiom.Phone;
    public bool DevIsPhysical => DeviceInfo.DeviceType != DeviceType.Virtual;

    public bool DevIsTablet => DeviceInfo.Idiom == DeviceIdiom.Tablet;

    public Size DevWidth { get; set; }

    public float Fs { get; set; }

    public bool IsLandscape => DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape;
    public double Ms { get; set; }

    public void SetDeviceInfo()
    {
      var devWidth = DeviceWidth;
      // Buckets: below 700 is S, 700 to 1199 is M, and 1200 and up is L, so the 392 example is S.
      DevWidth = devWidth < 700 ? Size.S
        : devWidth >= 700 && devWidth < 1200 ? Size.M
        : devWidth >= 1200 ? Size.L : Size.L;

      // Fs scales linearly: FontSize 120 gives 1.2 and 85 gives 0.85.
      Fs = _baseConfigService.FontSize / 100f;
      // Ms snaps to three steps. Below 110 it is 0.9 for 90 or less and 1 otherwise, so 95 and 105
      // both give 1, while 110 and above give 1.1.
      Ms = _baseConfigService.FontSize < 110 ? _baseConfigService.FontSize == 100 ? 1
        : _baseConfigService.FontSize <= 90 ? 0.9
        : 1 : 1.1;
    }
    #endregion

    #region LAYOUTS and FONTS

    public virtual void SetFontsName()
    {
      Helpers.ResourceSetter.Helper.SetResources
      (
        (BaseFonts.DefaultLight, "RobotoLight"),
        (BaseFonts.DefaultRegular, "RobotoRegular"),
        (BaseFonts.DefaultMedium, "RobotoMedium"),
        (BaseFonts.DefaultBold, "RobotoBold")
      );
    }

    public virtual void SetFontsSize()
    {
      // Sizes are multiplied by Fs or Ms, or stay fixed. Some platform branches scale only one
      // side: EntryHeaderLabelFontSize is a fixed 13.5 on iOS but 15.5 * Fs elsewhere, and
      // PopupHeaderFontSize is 16 or 19.5 * Fs.
      Helpers.ResourceSetter.Helper.SetResources
      (
        (BaseFonts.CarouselFooterFontSize, 16),
        (BaseFonts.CarouselHeadingFontSize, 24),
        (BaseFonts.CarouselSubHeadingFontSize, 36),
        (BaseFonts.ContentBlockHeaderTextFontSize, 11.5 * Ms),
        (BaseFonts.ContentBlockLabelTextFontSize, 13.5 * Fs),
        (BaseFonts.EntryHeaderLabelFontSize, DevIsIos ? 13.5 : 15.5 * Fs),
        (BaseFonts.EntryTextFontSize, DevIsIos ? (15.5 * Fs) : 14 * Fs),
        (BaseFonts.RightIconFontSize, 13 * Ms),
        (BaseFonts.TabIconFontSize, 16 * Ms),
        (BaseFonts.WelcomeIconFontSize, 20),

        (BaseFonts.ButtonLinkLabelTextFontSize, 15 * Ms),
        (BaseFonts.LabelTextFontSize, 15.5 * Fs),

        (BaseFonts.PopupHeaderFontSize, DevIsIos ? 16 : 19.5 * Fs),
        (BaseFonts.PopupTextFontSize, 13 * Ms),
        (BaseFonts.PopupButtonFontSize, 16 * Ms),
        (BaseFonts.PageFooterTabIconFontSize, 25),
        (BaseFonts.PageFooterTabTextFontSize, 10),
        (BaseFonts.PageHeaderIconFontSize, 20),
        (BaseFonts.InfoTextFontSize, 13.5 * Fs),
        (BaseFonts.ListTextFontSize, 13.5 * Fs),
        (BaseFonts.SubHeaderTextFontSize, 15 * Ms),
        (BaseFonts.WideButtonFontSize, 16 * Ms)
      );
    }

    public virtual void SetLayouts()
    {
      // Convert.ToInt32 rounds to the nearest integer, with halves going to even. With Ms 1.1 the
      // grid button corner radius 7 * 1.1 becomes 8, and with Ms 0.9 the height 26 * 0.9 becomes
      // 23. The line heights use 1 / density, one physical pixel, about 0.33 at density 3.
      // PageMargin adds 500 on each side only for L widths.
      Helpers.ResourceSetter.Helper.SetResources
      (
        (BaseLayouts.BaseButtonWidthRequest, 45 * Ms),
        (BaseLayouts.BaseButtonPadding, new Thickness(5, 0, 5, 0)),
        (BaseLayouts.BaseButtonHeightRequest, 40 * Ms),
        (BaseLayouts.BaseButtonFontSize, 15 * Ms),
        (BaseLayouts.BaseButtonCornerRadius, Convert.ToInt32(10 * Ms)),
        (BaseLayouts.ContentBlockBulletLabelMargin, new Thickness(15, 0)),
        (BaseLayouts.ContentBlockEndSpacerHeight, 5 * Fs),
        (BaseLayouts.ContentBlockMargin, new Thickness(15, 15, 15, 15)),
        (BaseLayouts.ContentBlockLabelRowHeight, 16.5 * Fs),
        (BaseLayouts.ContentBlockLineHeight, 1 / DeviceDisplay.MainDisplayInfo.Density),
        (BaseLayouts.ContentBlockHeaderMargin, new Thickness(15, 15, 0, 0)),
        (BaseLayouts.ContentBlockFrameMargin, new Thickness(15, 0, 15, 15)),
        (BaseLayouts.ContentBlockFrameCornerRadius, new CornerRadius(10)),
        (BaseLayouts.ContentBlockFrameBorderPadding, new Thickness(0)),
        (BaseLayouts.ContentBlockCustomFrameMargin, new Thickness(15, 2, 15, 15)),
        (BaseLayouts.EntryFrameCornerRadius, 5),
        (BaseLayouts.ArrowGridPadding, new Thickness(15, 0, 5, 0)),
        (BaseLayouts.BaseGridPadding, new Thickness(15, 0, 15, 0)),
        (BaseLayouts.DefaultGridHeight, Convert.ToInt32(50 * Fs)),
        (BaseLayouts.GridButtonCornerRadius, Convert.ToInt32(7 * Ms)),
        (BaseLayouts.GridButtonHeightRequest, Convert.ToInt32(26 * Ms)),
        (BaseLayouts.GridTemplateColumnSpacing, 15),
        (BaseLayouts.InfoGridMargin, new Thickness(15, 0)),
        (BaseLayouts.HeadingBaseBackIconPadding, new Thickness(0, 0, 10, 0)),
        (BaseLayouts.HeadingBaseTitleMargin, new Thickness(20, 0, 20, 0)),
        (BaseLayouts.HeadingPageLeftMargin, new Thickness(5, 0, 0, 0)),
        (BaseLayouts.HeadingPageRightMargin, new Thickness(0, 0, 5, 0)),
        (BaseLayouts.SpacerDefaultHeight, 10 * Fs),
        (BaseLayouts.PageMargin, DevWidth switch { Size.L => new Thickness(500, 0),
                       _ => new Thickness() }),
        (BaseLayouts.PageTitleFontSize, 17),
        (BaseLayouts.PopupMargin,
          DevIsIos ? new Thickness(62, 0) :
          new Thickness(20, 0, 20, 20)),
        (BaseLayouts.PopupLineHeight, 1 / DeviceDisplay.MainDisplayInfo.Density),
        (BaseLayouts.PopupEntryFramePadding, new Thickness(10, 0)),
        (BaseLayouts.PopupEntryFrameMargin, new Thickness(15, 2, 15, 2)),
        (BaseLayouts.PopupEntryFrameHeight, DevIsIos ? 32 : 50),
        (BaseLayouts.PopupCornerRadius, 15),
        (BaseLayouts.PopupWidth, DevIsIos ? 270 : 340),
        (BaseLayouts.SvgIconWidthRequest, 25 * Ms),
        (BaseLayouts.SubHeaderMargin, new Thickness(15, 5, 15, 5)),
        (BaseLayouts.WideButtonCornerRadius, Convert.ToInt32(7 * Ms)),
        (BaseLayouts.WideButtonHeightRequest, 50)
      );
    }
    #endregion
  }
}
