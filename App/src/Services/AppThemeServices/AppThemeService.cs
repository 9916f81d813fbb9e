/*
 * Keeps the app's colour resources in step with the chosen theme. Init subscribes to the OS
 * theme-changed event and applies the theme stored in the config service. Later OS changes reapply
 * the colours only while the stored mode is Automatic. Both paths go through SetAppTheme, which
 * queues SetColorResources on the main thread. SetColorResources lets the base class act first,
 * then writes one light or dark value for each app resource.
 */
using Constants;
using Extensions;
using Cyvirex.Enums;
using Cyvirex.Helpers.ResourceSetter;
using Cyvirex.Interfaces;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.BaseThemeServices;
using Sharpnado.MaterialFrame;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;

namespace Services.AppThemeServices
{
    /// <summary>
    /// Applies the light or dark colour resources on top of the base theme.
    /// </summary>
    public class AppThemeService : BaseThemeService
    {
        /// <summary>
        /// ThemeMode is read from this service at each theme event, not cached, so a mode change
        /// made there takes effect on the next OS theme change.
        /// </summary>
        private readonly BaseConfigService _baseConfigService;
        /// <summary>
        /// This is the same main-thread service given to the base constructor; here only
        /// SetAppTheme uses it, to queue the resource writes.
        /// </summary>
        private readonly IMainThread _mainThread;


        /// <summary>
        /// Both the config and main-thread services are handed to the base class and also kept in
        /// this class's own fields.
        /// </summary>
        public AppThemeService(BaseConfigService baseConfigService, IMainThread mainThread,
            IStatusBarStyle statusBarStyle) : base(baseConfigService, mainThread, statusBarStyle)
        {
            _baseConfigService = baseConfigService;
            _mainThread = mainThread;
        }

        protected override void HandleRequestedThemeChanged(object sender, AppThemeChangedEventArgs e)
        {
            // The base handler runs first for every OS change, including the ones this class then
            // ignores because the stored mode is not Automatic.
            base.HandleRequestedThemeChanged(sender, e);
            // Automatic means follow the system, so the app only reacts to OS theme changes in that
            // mode.
            if ((ThemeMode)_baseConfigService.ThemeMode == ThemeMode.Automatic) SetAppTheme(e.RequestedTheme.ToThemeMode());
        }

        /// <summary>
        /// Returns before the colours change, since the work is only queued, so callers cannot
        /// assume the resources are updated when this call returns.
        /// </summary>
        private void SetAppTheme(ThemeMode preferredTheme)
        {
            // Resources cannot be set before the Application exists.
            if (Application.Current == null) return;

            // Resource changes are marshalled to the UI thread because this can be called from the
            // theme-changed event.
            _mainThread.BeginInvokeOnMainThread(() => { SetColorResources(preferredTheme); });
        }

        /// <summary>
        /// Call this after the Application exists; otherwise it neither subscribes nor applies
        /// colours. Calling it twice adds the handler twice, so each OS change would then be
        /// handled twice.
        /// </summary>
        public void Init()
        {
            if (Application.Current != null) Application.Current.RequestedThemeChanged += HandleRequestedThemeChanged;
            // The cast assumes the stored integer matches a ThemeMode value.
            SetAppTheme((ThemeMode) _baseConfigService.ThemeMode);
        }

        /// <summary>
        /// This is public, so calling it directly skips the Application null check and the
        /// main-thread queueing that SetAppTheme adds.
        /// </summary>
        public override void SetColorResources(ThemeMode selectedTheme)
        {
            base.SetColorResources(selectedTheme);

            // The number indexes every two-element pair below, with index 0 for the light value
            // and index 1 for the dark value, so it must be 0 or 1.
            var darkModeNumber = selectedTheme.GetThemeArrayNumber();
            // Each resource needs exactly one light and one dark entry, and adding a resource
            // means adding its pair here.
            Helper.SetResources(
                (AppColorResources.AdaptiveLabelColor,
                    new[] {Color.Black, Color.White}[darkModeNumber]),
                (AppColorResources.AdaptiveOrange,
                    new[] {AppColors.LightModeOrange, AppColors.DarkModeOrange}[darkModeNumber]),
                (Cyvirex.Constants.BaseColorResources.ButtonEnabledBackgroundColor,
                    new[] {AppColors.LightModeOrange, AppColors.DarkModeOrange}[darkModeNumber]),
                (Cyvirex.Constants.BaseColorResources.ButtonEnabledBorderColor,
                    new[] {AppColors.LightModeOrange, AppColors.DarkModeOrange}[darkModeNumber]),
                (Cyvirex.Constants.BaseColorResources.ButtonTappedBackgroundColor,
                    new[] {AppColors.LightModeOrange, AppColors.DarkModeOrange}[darkModeNumber]),
                (Cyvirex.Constants.BaseColorResources.ButtonTappedBorderColor,
                    new[] {AppColors.LightModeOrange, AppColors.DarkModeOrange}[darkModeNumber]),
                (AppColorResources.BaseCalcBtnDigitBgColor,
                    new[] {"F5F5F5".ToColor(), "141414".ToColor()}[darkModeNumber]), 
                (AppColorResources.BaseCalcBtnBorderColor,
                    new[] {Cyvirex.Constants.BaseColors.GreyCC, Cyvirex.Constants.BaseColors.Grey1C}[darkModeNumber]),
                (AppColorResources.BaseCalcBtnDigitTxtColor, new[] {Color.Black, Color.White}[darkModeNumber]),
                (AppColorResources.BaseCalcBtnSpecialFunc1BgColor,
                    new[] {AppColors.LightModeOrange, AppColors.DarkModeOrange}[darkModeNumber]),
                (AppColorResources.BaseCalcBtnSpecialFunc2BgColor,
                    new[] {"F5F5F5".ToColor(), "141414".ToColor()}[darkModeNumber]), 
                (AppColorResources.BaseCalcBtnSpecialFunc2TxtColor,
                    new[] {AppColors.LightModeOrange, AppColors.DarkModeOrange}[darkModeNumber]),
                (AppColorResources.CalendarTextColor,
                    new[] {"141414".ToColor(), "F5F5F5".ToColor()}[darkModeNumber]),
                (AppColorResources.MonthAndYearPickerBoxColor,
                    new[] {Cyvirex.Constants.BaseColors.Grey1C, Cyvirex.Constants.BaseColors.GreyF1}[darkModeNumber]),
                (AppColorResources.EquationFrameBgColor,
                    new[] {Color.White, AppColors.Grey12}[darkModeNumber]),
                (AppColorResources.MaterialFrameBlurStyle,
                    new[] {MaterialFrame.BlurStyle.Light, MaterialFrame.BlurStyle.Dark}[darkModeNumber]),
                (AppColorResources.UnitFrameTextColor,
                    new[] {Color.Black, Color.White}[darkModeNumber]),
                (Cyvirex.Constants.BaseColorResources.PageFooterSelectedColor,
                    new[] {AppColors.LightModeOrange, AppColors.DarkModeOrange}[darkModeNumber]),
                (AppColorResources.PopupBottomBtnsTextColor,
                    new[] {Device.RuntimePlatform == "Android" ? AppColors.LightModeOrange : Cyvirex.Constants.BaseColors.IosLightBlue,
                        Device.RuntimePlatform == "Android" ? AppColors.DarkModeOrange : Cyvirex.Constants.BaseColors.IosDarkBlue}[darkModeNumber]),
                (AppColorResources.SearchBarBackgroundColor,
                    new[] {Cyvirex.Constants.BaseColors.GreyF1, Cyvirex.Constants.BaseColors.Grey1C}[darkModeNumber]),
                (AppColorResources.SearchBarCancelButtonColor,
                    new[] {Cyvirex.Constants.BaseColors.IosLightRed, Cyvirex.Constants.BaseColors.IosDarkRed}[darkModeNumber]),
                (AppColorResources.SearchBarPlaceholderColor, new[] {Color.LightGray, Color.Gray}[darkModeNumber]),
                (AppColorResources.SearchBarTextColor,
                    new[] {"141414".ToColor(), "F5F5F5".ToColor()}[darkModeNumber]), 
                (Cyvirex.Constants.BaseColorResources.WelcomeSelectedIndicatorColor,
                    new[] {AppColors.LightModeOrange, AppColors.DarkModeOrange}[darkModeNumber]));
        }
    }
}
