/*
 * Drives the theme choice on the Appearance screen. Init builds one option per ThemeMode value,
 * sizes the list from a shared grid-height resource and marks the stored theme as selected. A tap
 * makes the tapped option the selection, saves the new theme to the config service when it
 * differs, reapplies colours and the status bar, and broadcasts ThemeChanged. Init must run before
 * any tap, because ThemeTapped works on THCCollection.
 */
using Cyvirex.Enums;
using Cyvirex.Models.Misc;

namespace Cyvirex.Views.Settings.Appearance;

public class AppearancePageViewModel : BaseViewModel
{
    /// <summary>
    /// Theme read in Init; it is used only to mark the initial selection.
    /// </summary>
    private int _originalTheme;
    private int _proposedTheme;
    private readonly BaseConfigService _baseConfigService;
    private readonly BaseThemeService _baseThemeService;
    private readonly IStatusBarStyle _statusBarStyle;
    private ObservableCollection<ParamHelper> _tHCCollection;
    private int _tHCCollectionHeight;
    private string _tHCMessage;

    public AppearancePageViewModel(BaseThemeService baseThemeService, BaseConfigService baseConfigService, IStatusBarStyle statusBarStyle)
    {
        _baseThemeService = baseThemeService;
        _baseConfigService = baseConfigService;
        _statusBarStyle = statusBarStyle;

        THCTappedCmd = new Command<ParamHelper>(ThemeTapped);
    }

    public override void Init()
    {
        var data = ((ThemeMode[])Enum.GetValues(typeof(ThemeMode))).Select(x => new ParamHelper
        {
            Id = ((int)x),
            Text = x.GetThemeName(),
            Selected = false
        });

        _originalTheme = _baseConfigService.ThemeMode;
        THCCollection = new ObservableCollection<ParamHelper>(data);
        // Height is the item count times the DefaultGridHeight resource plus one per row. For
        // example, 3 modes with a resource of 50 give 3 * (50 + 1) = 153. The resource's text must
        // parse as an int, or int.Parse throws.
        THCCollectionHeight = THCCollection.Count * (int.Parse(Application.Current.Resources[BaseLayouts.DefaultGridHeight].ToString()!) + 1);
        THCMessage = ((ThemeMode)_baseConfigService.ThemeMode).LongText();
        // The stored theme is found by name, which is the same text each item received in the
        // Select above.
        Helpers.State.Helper.SetState(((ThemeMode)_originalTheme).GetThemeName(), THCCollection);
    }

    private void ThemeTapped(ParamHelper selected)
    {
        // The option is found by its Text, and the returned value is taken as the new theme mode.
        _proposedTheme = Helpers.State.Helper.SetState(selected.Text, THCCollection);
        if (_proposedTheme != _baseConfigService.ThemeMode)
        {
            _baseConfigService.ThemeMode = _proposedTheme;
        }

        THCMessage = ((ThemeMode)_proposedTheme).LongText();
        // Colours and the status bar are reapplied even when the tapped theme equals the stored
        // one. Colours use the value returned by SetState, while the status bar uses the item's
        // Id.
        _baseThemeService.SetColorResources(((ThemeMode)_proposedTheme));
        _statusBarStyle.SetStatusBarColor(((ThemeMode)selected.Id));
        MessagingCenter.Send(new object(), BaseMessages.ThemeChanged, selected.Text);
    }

    public ObservableCollection<ParamHelper> THCCollection
    {
        get => _tHCCollection;
        set
        {
            if (Equals(_tHCCollection, value))
            {
                return;
            }

            _tHCCollection = value;
            OnPropertyChanged();
        }
    }

    public int THCCollectionHeight
    {
        get => _tHCCollectionHeight;
        set
        {
            if (_tHCCollectionHeight == value)
            {
                return;
            }

            _tHCCollectionHeight = value;
            OnPropertyChanged();
        }
    }

    public string THCMessage
    {
        get => _tHCMessage;
        set
        {
            if (string.Equals(_tHCMessage, value, StringComparison.Ordinal))
            {
                return;
            }

            _tHCMessage = value;
            OnPropertyChanged();
        }
    }

    public ICommand THCTappedCmd { get; }
}
