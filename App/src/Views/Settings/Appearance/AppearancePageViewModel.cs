/*
 * Lets the user pick the app theme from a list with one row per ThemeMode value. The constructor
 * builds the rows, sizes the list from the grid-height resource and marks the stored theme's row
 * through Helper.SetState. A tap marks the tapped row and stores its theme if it changed. It then
 * updates the description text, applies the colour resources and status-bar colour, and broadcasts
 * ThemeChanged with the theme name, which SettingsPageViewModel puts into its label.
 */
using Cyvirex.DependencyInjection;
using Cyvirex.Enums;
using Cyvirex.Helpers.State;
using Cyvirex.Interfaces;
using Cyvirex.Models.Misc;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.ViewModels.Base;
using Services.AppThemeServices;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Views.Settings.Appearance
{
    public class AppearancePageViewModel : BaseViewModel
    {
        #region private services

        private readonly AppThemeService _appThemeService;
        private readonly BaseConfigService _baseConfigService;
        /// <summary>
        /// This is the theme that was active when the page was built; its row is marked at open.
        /// </summary>
        private readonly int _originalTheme;
        /// <summary>
        /// Theme number returned by Helper.SetState for the last tapped row.
        /// </summary>
        private int _proposedTheme;
        private readonly IStatusBarStyle _statusBarStyle;

        #endregion private services

        #region constructor

        public AppearancePageViewModel()
        {
            _appThemeService = Startup.GetService<AppThemeService>();
            _baseConfigService = Startup.GetService<BaseConfigService>();
            _statusBarStyle = Startup.GetService<IStatusBarStyle>();

            THCTappedCmd = new Command<ParamHelper>(ThemeTapped);

            // Each enum value becomes a row whose Id is its integer value and whose Text is its
            // display name; later marking matches rows by that name.
            var collection = Enum.GetValues(typeof(ThemeMode)).Cast<ThemeMode>().Select(e => new ParamHelper
            {
                Id = (int)e,
                Text = e.GetThemeName()
            });

            _originalTheme = _baseConfigService.ThemeMode;

            THCCollection = new ObservableCollection<ParamHelper>(collection);
            // Each row takes the DefaultGridHeight resource plus one unit: with a resource of 50
            // and four rows, the list is 4 × 51 = 204 high. The resource must parse as an integer.
            THCCollectionHeight = THCCollection.Count * (int.Parse(Application.Current.Resources[Cyvirex.Constants.BaseLayouts.DefaultGridHeight].ToString()) + 1);

            THCMessage = ((ThemeMode)_baseConfigService.ThemeMode).LongText();

            Helper.SetState(((ThemeMode)_originalTheme).GetThemeName(), THCCollection);
        }

        #endregion constructor

        #region private methods

        private void ThemeTapped(ParamHelper selected)
        {
            // SetState marks the row whose text matches the tapped name, and its result is used as
            // the theme number from here on.
            _proposedTheme = Helper.SetState(selected.Text, THCCollection);

            // The setting is written only when the theme differs from the stored one.
            if (_proposedTheme != _baseConfigService.ThemeMode)
            {
                _baseConfigService.ThemeMode = _proposedTheme;
            }

            THCMessage = ((ThemeMode)_proposedTheme).LongText();

            // Colours and status bar are reapplied on every tap, even when the stored theme did
            // not change.
            _appThemeService.SetColorResources((ThemeMode)_proposedTheme);

            _statusBarStyle.SetStatusBarColor((ThemeMode)_proposedTheme);

            // The payload is the row's display name, not its number; SettingsPageViewModel copies
            // it straight into ThcLabel while subscribed.
            MessagingCenter.Send(new object(), Cyvirex.Constants.BaseMessages.ThemeChanged, selected.Text);
        }

        #endregion private methods

        #region commands

        public ObservableCollection<ParamHelper> THCCollection
        {
            get => _thcCollection;

            set
            {
                if (ReferenceEquals(_thcCollection, value))
                {
                    return;
                }

                _thcCollection = value;
                OnPropertyChanged(nameof(THCCollection));
            }
        }

        public int THCCollectionHeight
        {
            get => _thcCollectionHeight;

            set
            {
                if (_thcCollectionHeight == value)
                {
                    return;
                }

                _thcCollectionHeight = value;
                OnPropertyChanged(nameof(THCCollectionHeight));
            }
        }

        public string THCMessage
        {
            get => _thcMessage;

            set
            {
                if (string.Equals(_thcMessage, value, StringComparison.Ordinal))
                {
                    return;
                }

                _thcMessage = value;
                OnPropertyChanged(nameof(THCMessage));
            }
        }

        public ICommand THCTappedCmd { get; }

        #endregion commands

        #region props backing

        private ObservableCollection<ParamHelper> _thcCollection;
        private int _thcCollectionHeight;
        private string _thcMessage;

        #endregion props backing
    }
}
