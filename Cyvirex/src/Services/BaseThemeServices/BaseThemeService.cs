/*
 * Switches the app's shared color resources between two palettes and keeps the status bar color in
 * step with operating-system theme changes while the configured theme mode is Automatic. The
 * service is built with a config source, a main-thread dispatcher and a status bar styler. Init
 * hooks Application.Current.RequestedThemeChanged. The handler then checks the stored mode and
 * posts a status bar update to the UI thread. SetColorResources is a separate path: it builds a
 * table of resource keys and values for a chosen ThemeMode and hands it to Helper.SetResources.
 * Nothing in this class calls SetColorResources, so callers must invoke it themselves when the
 * theme changes.
 */
using Cyvirex.Constants;
using Cyvirex.Enums;
using Cyvirex.Helpers.ResourceSetter;
using Cyvirex.Interfaces;
using Cyvirex.Services.BaseConfigServices;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;

namespace Cyvirex.Services.BaseThemeServices
{
    /// <summary>
    /// Holds no theme state of its own; every decision reads the current mode from the config
    /// service or from the argument passed in.
    /// </summary>
    public class BaseThemeService
    {
        /// <summary>
        /// Read only for its ThemeMode value, which decides whether OS theme changes are followed.
        /// </summary>
        private readonly BaseConfigService _baseConfigService;
        /// <summary>
        /// Used to move status bar updates onto the UI thread, because RequestedThemeChanged is not
        /// guaranteed to be raised there.
        /// </summary>
        private readonly IMainThread _mainThread;
        /// <summary>
        /// Applies the status bar color for a ThemeMode; called only from the theme-change handler.
        /// </summary>
        private readonly IStatusBarStyle _statusBarStyle;

        /// <summary>
        /// Only stores the dependencies; no event is hooked until Init is called.
        /// </summary>
        public BaseThemeService(BaseConfigService baseConfigService, IMainThread mainThread, IStatusBarStyle statusBarStyle)
        {
            _baseConfigService = baseConfigService;
            _mainThread = mainThread;
            _statusBarStyle = statusBarStyle;
        }

        /// <summary>
        /// Protected virtual so a subclass can add work on OS theme changes. An override that skips
        /// the base call loses the Automatic check and the status bar update.
        /// </summary>
        protected virtual void HandleRequestedThemeChanged(object sender, AppThemeChangedEventArgs e)
        {
            // The config value is cast to ThemeMode before comparing. Under any explicit mode the
            // OS change is ignored, so a user's fixed light or dark choice is not overridden.
            if ((ThemeMode)_baseConfigService.ThemeMode != ThemeMode.Automatic)
                return;

            // BeginInvokeOnMainThread queues the work and returns at once. The status bar update
            // therefore runs after this handler has finished, not inside it.
            _mainThread.BeginInvokeOnMainThread(() =>
            {
                // The OS-reported theme in e.RequestedTheme is converted to ThemeMode through the
                // ToThemeMode extension. Only the status bar changes here; the color resources set
                // by SetColorResources are left as they were.
                _statusBarStyle.SetStatusBarColor(e.RequestedTheme.ToThemeMode());
            });
        }

        /// <summary>
        /// Call once at startup, after the Forms Application exists. Each call adds another
        /// subscription, so calling it twice makes the handler run twice per theme change.
        /// </summary>
        internal void Init()
        {
            // When no Application is current yet, no subscription is made and nothing retries it
            // later. OS theme changes are then not followed at all.
            if (Application.Current is not null)
            {
                Application.Current.RequestedThemeChanged += HandleRequestedThemeChanged;
            }
        }

        /// <summary>
        /// Every resource gets one of two values, picked by the same index from a two-element array
        /// written as first value, second value. The whole table is built in memory before
        /// Helper.SetResources receives it. If an entry fails, for example on a bad index, nothing
        /// from this call reaches the helper.
        /// </summary>
        public virtual void SetColorResources(ThemeMode selectedTheme)
        {
            // The index must be 0 or 1, since every array below has exactly two elements; any
            // other value throws IndexOutOfRangeException. The first element of each pair is used
            // at 0 and the second at 1. For example, at 1 IosBlueColor receives
            // BaseColors.IosDarkBlue.
            var darkModeNumber = selectedTheme.GetThemeArrayNumber();

            // Device.RuntimePlatform is compared with the Device.Android constant. The flag is
            // evaluated once and affects only the PopupCancelColor, PopupDeleteColor and
            // PopupOkColor entries.
            var isAndroid = Device.RuntimePlatform == Device.Android;

            // Values are typed object because the table mixes Xamarin.Forms colors with a
            // MaterialFrame BlurStyle for IosPopupTheme. Several pairs hold the same value twice,
            // such as PopupSeparatorColor, SubHeaderTextColor and LinkLabelDisabledColor, so those
            // resources do not change with the mode. On Android at index 1, PopupOkColor becomes
            // AndroidDarkPink; on other platforms it becomes IosDarkBlue. Every key except the
            // last comes from BaseColorResources. The final key is a string literal, so searching
            // that constants class will not find it.
            Helper.SetResources(new (string resourceId,  object color)[] {
                (BaseColorResources.IosBlueColor,       new[]{BaseColors.IosLightBlue,      BaseColors.IosDarkBlue}[darkModeNumber]),
                (BaseColorResources.IosBrownColor,      new[]{BaseColors.IosLightBrown,     BaseColors.IosDarkBrown}[darkModeNumber]),
                (BaseColorResources.IosCyanColor,       new[]{BaseColors.IosLightCyan,      BaseColors.IosDarkCyan}[darkModeNumber]),
                (BaseColorResources.IosGreenColor,      new[]{BaseColors.IosLightGreen,     BaseColors.IosDarkGreen}[darkModeNumber]),
                (BaseColorResources.IosIndigoColor,     new[]{BaseColors.IosLightIndigo,    BaseColors.IosDarkIndigo}[darkModeNumber]),
                (BaseColorResources.IosMintColor,       new[]{BaseColors.IosLightMint,      BaseColors.IosDarkMint}[darkModeNumber]),
                (BaseColorResources.IosOrangeColor,     new[]{BaseColors.IosLightOrange,    BaseColors.IosDarkOrange}[darkModeNumber]),
                (BaseColorResources.IosPinkColor,       new[]{BaseColors.IosLightPink,      BaseColors.IosDarkPink}[darkModeNumber]),
                (BaseColorResources.IosPurpleColor,     new[]{BaseColors.IosLightPurple,    BaseColors.IosDarkPurple}[darkModeNumber]),
                (BaseColorResources.IosRedColor,        new[]{BaseColors.IosLightRed,       BaseColors.IosDarkRed}[darkModeNumber]),
                (BaseColorResources.IosTealColor,       new[]{BaseColors.IosLightTeal,      BaseColors.IosDarkTeal}[darkModeNumber]),
                (BaseColorResources.IosYellowColor,     new[]{BaseColors.IosLightYellow,    BaseColors.IosDarkYellow}[darkModeNumber]),
                (BaseColorResources.AndroidPinkColor,   new[]{BaseColors.AndroidLightPink,  BaseColors.AndroidDarkPink}[darkModeNumber]),
                (BaseColorResources.GridCheckIconColor,  new[]{BaseColors.Grey66,            BaseColors.Grey88}[darkModeNumber]),
                (BaseColorResources.GridChevronRightIconColor,  new[]{BaseColors.Grey66,            BaseColors.Grey88}[darkModeNumber]),
                (BaseColorResources.WelcomeChevronIconColor, new[]{BaseColors.Grey66,       BaseColors.Grey88}[darkModeNumber]),
                (BaseColorResources.BaseButtonBorderColor,          new[]{BaseColors.GreyCC,         BaseColors.Grey3D}[darkModeNumber]),
                (BaseColorResources.ButtonTappedBorderColor,        new[]{BaseColors.IosLightRed,   BaseColors.IosDarkRed}[darkModeNumber]),
                (BaseColorResources.ButtonEnabledBorderColor,       new[]{BaseColors.IosLightRed,   BaseColors.IosDarkRed}[darkModeNumber]),
                (BaseColorResources.BaseButtonBackgroundColor,      new[]{BaseColors.GreyDA,         BaseColors.Grey1E}[darkModeNumber]),
                (BaseColorResources.ButtonTappedBackgroundColor,    new[]{BaseColors.IosLightRed,   BaseColors.IosDarkRed}[darkModeNumber]),
                (BaseColorResources.ButtonEnabledBackgroundColor,   new[]{BaseColors.IosLightRed,   BaseColors.IosDarkRed}[darkModeNumber]),
                (BaseColorResources.ProgressFG,                     new[]{BaseColors.IosLightRed,   BaseColors.IosDarkRed}[darkModeNumber]),
                (BaseColorResources.EntryBackgroundColor,           new[]{BaseColors.GreyE6,         BaseColors.Grey1E}[darkModeNumber]),
                (BaseColorResources.EntryFrameBackgroundColor,      new[]{BaseColors.GreyFF,         BaseColors.Grey33}[darkModeNumber]),
                (BaseColorResources.EntryFrameBorderColor,          new[]{BaseColors.GreyCC,         BaseColors.Grey1C}[darkModeNumber]),
                (BaseColorResources.ContentBlockFrameBackgroundColor,       new[]{BaseColors.GreyF1,         BaseColors.Grey1C}[darkModeNumber]),
                (BaseColorResources.ContentBlockFrameBorderColor,           new[]{BaseColors.GreyE6,         BaseColors.Grey1C}[darkModeNumber]),
                (BaseColorResources.ContentBlockLineColor,                  new[]{BaseColors.GreyAA,         BaseColors.Grey28}[darkModeNumber]),
                (BaseColorResources.ProgressBGColor,                new[]{BaseColors.IosLightBlue,  BaseColors.IosDarkBlue}[darkModeNumber]),
                (BaseColorResources.ProgressFGColor,                new[]{BaseColors.IosLightBlue,  BaseColors.IosDarkBlue}[darkModeNumber]),
                (BaseColorResources.ActivityFGColor,                new[]{BaseColors.IosLightBlue,  BaseColors.IosDarkBlue}[darkModeNumber]),
                (BaseColorResources.ActivityTextColor,              new[]{BaseColors.GreyAA,         BaseColors.Grey44}[darkModeNumber]),
                (BaseColorResources.GridTappedColor,                new[]{BaseColors.GreyE6,         BaseColors.Grey21}[darkModeNumber]),
                (BaseColorResources.PageBackgroundColor,            new[]{BaseColors.GreyE6,         BaseColors.Grey00}[darkModeNumber]),
                (BaseColorResources.PageFooterBackgroundColor,      new[]{BaseColors.GreyDF,         BaseColors.Grey00}[darkModeNumber]),
                (BaseColorResources.PageFooterSelectedColor,        new[]{BaseColors.IosLightRed,   BaseColors.IosDarkRed}[darkModeNumber]),
                (BaseColorResources.PageFooterUnselectedColor,      new[]{BaseColors.Grey66,         BaseColors.Grey66}[darkModeNumber]),
                (BaseColorResources.PageHeaderTitleColor,           new[]{BaseColors.Grey00,         BaseColors.GreyFE}[darkModeNumber]),
                (BaseColorResources.IosPopupTheme,                  new[]{Sharpnado.MaterialFrame.MaterialFrame.BlurStyle.ExtraLight, Sharpnado.MaterialFrame.MaterialFrame.BlurStyle.Dark}[darkModeNumber]),
                (BaseColorResources.PopupBackgroundColor,           new[]{BaseColors.GreyFF,         BaseColors.Grey12}[darkModeNumber]),
                (BaseColorResources.PopupCancelColor,               new[]{isAndroid ? BaseColors.AndroidLightPink : BaseColors.IosLightBlue, isAndroid ? BaseColors.AndroidDarkPink : BaseColors.IosDarkBlue }[darkModeNumber]),
                (BaseColorResources.PopupDeleteColor,               new[]{isAndroid ? BaseColors.AndroidLightPink : BaseColors.IosLightRed,  isAndroid ? BaseColors.AndroidDarkPink : BaseColors.IosDarkRed}[darkModeNumber]),
                (BaseColorResources.PopupHeaderTextColor,           new[]{BaseColors.Grey11,         BaseColors.GreyBB}[darkModeNumber]),
                (BaseColorResources.PopupMessageColor,              new[]{BaseColors.Grey11,         BaseColors.GreyAA}[darkModeNumber]),
                (BaseColorResources.PopupOkColor,                   new[]{isAndroid ? BaseColors.AndroidLightPink : BaseColors.IosLightBlue, isAndroid ? BaseColors.AndroidDarkPink : BaseColors.IosDarkBlue }[darkModeNumber]),
                (BaseColorResources.PopupSeparatorColor,            new[]{Xamarin.Forms.Color.Gray,          Xamarin.Forms.Color.Gray}[darkModeNumber]),
                (BaseColorResources.PopupTextColor,                 new[]{BaseColors.Grey11,         BaseColors.GreyBB}[darkModeNumber]),
                (BaseColorResources.BaseButtonTextColor,            new[]{BaseColors.Grey11,         BaseColors.GreyBB}[darkModeNumber]),
                (BaseColorResources.ButtonDisabledTextColor,        new[]{BaseColors.GreyCC,         BaseColors.Grey66}[darkModeNumber]),
                (BaseColorResources.ButtonEnabledTextColor,         new[]{BaseColors.GreyFF,         BaseColors.GreyCC}[darkModeNumber]),
                (BaseColorResources.ButtonLinkLabelColor,           new[]{BaseColors.GreyFF,         BaseColors.GreyCC}[darkModeNumber]),
                (BaseColorResources.ButtonTappedTextColor,          new[]{BaseColors.GreyFF,         BaseColors.GreyCC}[darkModeNumber]),
                (BaseColorResources.ContentBlockHeaderTextColor,    new[]{BaseColors.Grey66,         BaseColors.GreyBB}[darkModeNumber]),
                (BaseColorResources.ContentBlockLabelColor,         new[]{BaseColors.Grey00,         BaseColors.GreyFF}[darkModeNumber]),
                (BaseColorResources.EntryHeaderLabelTextColor,      new[]{BaseColors.Grey11,         BaseColors.GreyBB}[darkModeNumber]),
                (BaseColorResources.EntryTextColor,                 new[]{BaseColors.Grey00,         BaseColors.GreyFF}[darkModeNumber]),
                (BaseColorResources.HeaderTextColor,                new[]{BaseColors.Grey00,         BaseColors.GreyAA}[darkModeNumber]),
                (BaseColorResources.InfoLabelColor,                 new[]{BaseColors.Grey66,         BaseColors.Grey88}[darkModeNumber]),
                (BaseColorResources.LabelDisabledColor,             new[]{BaseColors.GreyBB,         BaseColors.Grey44}[darkModeNumber]),
                (BaseColorResources.LabelTextColor,                 new[]{BaseColors.Grey00,         BaseColors.GreyFF}[darkModeNumber]),
                (BaseColorResources.LinkLabelColor,                 new[]{BaseColors.IosLightBlue,  BaseColors.IosDarkBlue}[darkModeNumber]),
                (BaseColorResources.LinkLabelDisabledColor,         new[]{BaseColors.GreyCC,         BaseColors.GreyCC}[darkModeNumber]),
                (BaseColorResources.LinkLabelImportantColor,        new[]{BaseColors.IosLightRed,   BaseColors.IosDarkRed}[darkModeNumber]),
                (BaseColorResources.NavBarTextColor,                new[]{Xamarin.Forms.Color.Black, Xamarin.Forms.Color.White}[darkModeNumber]),
                (BaseColorResources.SubHeaderTextColor,             new[]{BaseColors.GreyCC,         BaseColors.GreyCC}[darkModeNumber]),
                (BaseColorResources.TextColor,                      new[]{BaseColors.Grey00,         BaseColors.GreyFF}[darkModeNumber]),
                (BaseColorResources.ValueLabelColor,                new[]{BaseColors.Grey66,         BaseColors.Grey77}[darkModeNumber]),
                (BaseColorResources.NavBarBackgroundColor,          new[]{BaseColors.GreyE6,         BaseColors.Grey1E}[darkModeNumber]),
                (BaseColorResources.LoginPageButtonBorderColor,     new[]{BaseColors.Grey99,         BaseColors.Grey99}[darkModeNumber]),
                (BaseColorResources.WelcomePageChevronColor,        new[]{BaseColors.Grey99,         BaseColors.GreyFF}[darkModeNumber]),
                (BaseColorResources.WelcomeIndicatorColor,          new[]{BaseColors.Grey99,         BaseColors.GreyFF}[darkModeNumber]),
                (BaseColorResources.WelcomeSelectedIndicatorColor,  new[]{Xamarin.Forms.Color.Red,   Xamarin.Forms.Color.Red}[darkModeNumber]),
                (BaseColorResources.ListColorText,                  new[]{BaseColors.Grey1E,         Xamarin.Forms.Color.White}[darkModeNumber]),
                ("DisabledPageHeaderTitleColor",                    new[]{BaseColors.GreyCC,         BaseColors.Grey66}[darkModeNumber])
            });
        }
    }
}
