/*
 * Backs the settings page: a font-size stepper, a status-bar toggle, the locale and theme labels,
 * and navigation to the appearance page. Font size is kept in BaseConfigService between 80 and 140
 * in steps of 10. Each step refreshes the button captions and the factor label, then rebuilds the
 * base and app font and layout resources. OnAppearing reloads every displayed value from the
 * config services and subscribes to ThemeChanged, so a theme picked on the appearance page updates
 * ThcLabel; OnDisappearing removes that subscription.
 */
using Cyvirex.DependencyInjection;
using Cyvirex.Helpers.Command;
using Cyvirex.Interfaces;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.BaseResourceServices;
using Cyvirex.ViewModels.Base;
using Services.AppConfigServices;
using Services.AppResourceServices;
using System.Windows.Input;
using Views.Settings.Appearance;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using OnOff = Cyvirex.Enums.OnOff;
using Cyvirex.Enums;

// ReSharper disable once CheckNamespace
namespace Views.Settings
{
    public class SettingsPageViewModel : BaseViewModel
    {
        #region private services

        private readonly AppResourceService _appResourceService;
        private readonly BaseConfigService _baseConfigService;
        private readonly BaseResourceService _baseResourceService;
        private readonly AppConfigService _appConfigService;
        private readonly IStatusBarVisibility _statusBarVisibility;

        #endregion private services

        #region private methods

        /// <summary>
        /// Applies one "-" or "+" step: from 130, "+" gives 140, blanks the plus caption and shows
        /// 1.4. Another "+" at 140 changes nothing but still rebuilds the resources; any other text
        /// only refreshes.
        /// </summary>
        private void FontSize(string btnText)
        {
            if (btnText == "-" && _baseConfigService.FontSize > 80)
            {
                _baseConfigService.FontSize -= 10;
            }

            if (btnText == "+" && _baseConfigService.FontSize < 140)
            {
                _baseConfigService.FontSize += 10;
            }

            // A caption of a single space blanks the button at each end of the range, so only
            // steps that would take effect show a sign.
            FontSizeMText = _baseConfigService.FontSize == 80 ? " " : "-";
            FontSizePText = _baseConfigService.FontSize == 140 ? " " : "+";

            // The label is the size as a factor of 100, formatted with the current culture, so 90
            // gives 0.9.
            FontSizeLabel = (_baseConfigService.FontSize / 100F).ToString() ?? "";

            // Once the new size is stored, device info, fonts and layouts are rebuilt for the base
            // resources first and then for the app's own.
            _baseResourceService.SetDeviceInfo();
            _baseResourceService.SetFontsSize();
            _baseResourceService.SetLayouts();

            _appResourceService.SetFontsSize();
            _appResourceService.SetLayouts();
        }

        /// <summary>
        /// Reads every shown value afresh from the config services on each appearance rather than
        /// keeping earlier values.
        /// </summary>
        public override void OnAppearing()
        {
            FontSizeLabel = (_baseConfigService.FontSize / 100F).ToString() ?? "";

            FontSizeMText = _baseConfigService.FontSize == 80 ? " " : "-";
            FontSizePText = _baseConfigService.FontSize == 140 ? " " : "+";

            SelectedLocale = _appConfigService.SelectedLocale;

            // "E" and "D" are the state codes for the stored setting being on or off;
            // ShowStatusBar sets the same pair.
            ShowStatusBarState = _baseConfigService.ShowStatusBar ? "E" : "D";
            ShowStatusBarText = _baseConfigService.ShowStatusBar ? "Yes" : "No";

            ThcLabel = ((ThemeMode)_baseConfigService.ThemeMode).GetThemeName();

            // Subscribed on every appearance, so it must stay paired with the Unsubscribe in
            // OnDisappearing.
            MessagingCenter.Subscribe<object, string>(this, Cyvirex.Constants.BaseMessages.ThemeChanged, (_, theme) =>
            {
                ThcLabel = theme;
            });
        }

        /// <summary>
        /// The parameter is the caption shown before the tap: "Yes" turns the status bar off, any
        /// other turns it on.
        /// </summary>
        private void ShowStatusBar(string btnText)
        {
            // Tapping "No" gives On. The caption, state code, stored setting and device bar all
            // follow from the same ToBool value, so they stay in step.
            var showStatusBar = btnText == "Yes" ? OnOff.Off : OnOff.On;

            ShowStatusBarText = showStatusBar.ToBool() ? "Yes" : "No";
            ShowStatusBarState = showStatusBar.ToBool() ? "E" : "D";

            _baseConfigService.ShowStatusBar = showStatusBar.ToBool();

            _statusBarVisibility.SetStatusBarVisibility(showStatusBar.ToBool());
        }

        public override void OnDisappearing()
        {
            // Removes the ThemeChanged handler added in OnAppearing, so ThcLabel is only updated
            // while the page is shown.
            MessagingCenter.Unsubscribe<object, string>(this, Cyvirex.Constants.BaseMessages.ThemeChanged);
        }

        #endregion private methods

        #region commands

        public ICommand FontSizeCmd { get; }

        public string FontSizeLabel
        {
            get => _fontSizeLabel;
            set
            {
                if (string.Equals(_fontSizeLabel, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _fontSizeLabel = value;
                OnPropertyChanged(nameof(FontSizeLabel));
            }
        }

        public string FontSizeMText
        {
            get => _fontSizeMText;
            set
            {
                if (string.Equals(_fontSizeMText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _fontSizeMText = value;
                OnPropertyChanged(nameof(FontSizeMText));
            }
        }

        public string FontSizePText
        {
            get => _fontSizePText;
            set
            {
                if (string.Equals(_fontSizePText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _fontSizePText = value;
                OnPropertyChanged(nameof(FontSizePText));
            }
        }

        public IAsyncCommand OpenAppearancePageCmd { get; }

        public string SelectedLocale
        {
            get => _selectedLocale;
            set
            {
                if (string.Equals(_selectedLocale, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _selectedLocale = value;
                OnPropertyChanged(nameof(SelectedLocale));
            }
        }

        public ICommand ShowStatusBarCmd { get; }

        public string ShowStatusBarState
        {
            get => _showStatusBarState;
            set
            {
                if (string.Equals(_showStatusBarState, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _showStatusBarState = value;
                OnPropertyChanged(nameof(ShowStatusBarState));
            }
        }

        public string ShowStatusBarText
        {
            get => _showStatusBarText;
            set
            {
                if (string.Equals(_showStatusBarText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _showStatusBarText = value;
                OnPropertyChanged(nameof(ShowStatusBarText));
            }
        }

        public string ThcLabel
        {
            get => _thcLabel;
            set
            {
                if (string.Equals(_thcLabel, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _thcLabel = value;
                OnPropertyChanged(nameof(ThcLabel));
            }
        }

        #endregion commands

        #region props backing

        private string _fontSizeLabel;
        private string _fontSizeMText;
        private string _fontSizePText;
        private string _selectedLocale;
        private string _showStatusBarState;
        private string _showStatusBarText;
        private string _thcLabel;

        #endregion props backing

        #region constructor

        public SettingsPageViewModel()
        {
            _appResourceService = Startup.GetService<AppResourceService>();
            _appConfigService = Startup.GetService<AppConfigService>();
            _baseConfigService = Startup.GetService<BaseConfigService>();
            _baseResourceService = Startup.GetService<BaseResourceService>();
            _statusBarVisibility = Startup.GetService<IStatusBarVisibility>();

            // The command parameter is the tapped button's text, which FontSize compares with "-"
            // and "+" to choose the step.
            FontSizeCmd = new Command<string>(FontSize);

            OpenAppearancePageCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<AppearancePage>());

            // The parameter is the current caption, so the binding has to pass ShowStatusBarText
            // for the toggle to flip.
            ShowStatusBarCmd = new Command<string>(ShowStatusBar);
        }

        #endregion constructor
    }
}
