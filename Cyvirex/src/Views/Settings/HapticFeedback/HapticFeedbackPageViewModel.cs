/*
 * Holds the button-sound and haptic-feedback switches for a settings screen as pairs of strings: a
 * state code, "E" or "D", and a caption, "Yes" or "No". Init reads both flags from the config
 * service. Each command flips its option based on the caption passed in, updates the pair and
 * writes the new flag back straight away. The two options follow the same pattern and share
 * nothing beyond the config service.
 */
using Cyvirex.Enums;

namespace Cyvirex.Views.Settings.HapticFeedback;

public class HapticFeedbackPageViewModel : BaseViewModel
{
    private readonly BaseConfigService _baseConfigService;
    private string _buttonSoundsState;
    private string _buttonSoundsText;
    private string _hapticFeedbackState;
    private string _hapticFeedbackText;

    public HapticFeedbackPageViewModel(BaseConfigService baseConfigService)
    {
        _baseConfigService = baseConfigService;
        ButtonSoundOptionChangeCmd = new Command<string>(ButtonSoundOptionChange);
        HapticFeedbackOptionChangedCmd = new Command<string>(HapticFeedbackOptionChanged);
    }

    private void ButtonSoundOptionChange(string btnText)
    {
        // The parameter is the caption shown before the tap: only the exact text "Yes" switches the
        // option off; any other parameter, including null or "yes", turns it on.
        var selected = btnText == "Yes" ? OnOff.Off : OnOff.On;
        // State and caption both come from the same ToBool result, so they stay paired: true gives
        // "E" and "Yes", false gives "D" and "No".
        ButtonSoundsState = selected.ToBool() ? "E" : "D";
        ButtonSoundsText = selected.ToBool() ? "Yes" : "No";
        // The stored flag is written on every tap, after the bound strings have changed.
        _baseConfigService.HasButtonSounds = selected.ToBool();
    }

    private void HapticFeedbackOptionChanged(string btnText)
    {
        // Follows the button-sound rule: only the exact caption "Yes" turns haptic feedback off.
        var selected = btnText == "Yes" ? OnOff.Off : OnOff.On;
        HapticFeedbackState = selected.ToBool() ? "E" : "D";
        HapticFeedbackText = selected.ToBool() ? "Yes" : "No";
        _baseConfigService.HasHapticFeedback = selected.ToBool();
    }

    public override void Init()
    {
        // Uses the same flag-to-string mapping as the commands. For example, a stored true shows
        // "Yes", a tap passes "Yes", and the option becomes "D", "No" and false.
        ButtonSoundsState = _baseConfigService.HasButtonSounds ? "E" : "D";
        ButtonSoundsText = _baseConfigService.HasButtonSounds ? "Yes" : "No";
        HapticFeedbackState = _baseConfigService.HasHapticFeedback ? "E" : "D";
        HapticFeedbackText = _baseConfigService.HasHapticFeedback ? "Yes" : "No";
    }

    public ICommand ButtonSoundOptionChangeCmd { get; }

    /// <summary>
    /// Each string property raises PropertyChanged only when the new value differs by ordinal
    /// comparison, so assigning the same code again notifies nothing.
    /// </summary>
    public string ButtonSoundsState
    {
        get => _buttonSoundsState;
        set
        {
            if (string.Equals(_buttonSoundsState, value, StringComparison.Ordinal))
            {
                return;
            }

            _buttonSoundsState = value;
            OnPropertyChanged();
        }
    }

    public string ButtonSoundsText
    {
        get => _buttonSoundsText;
        set
        {
            if (string.Equals(_buttonSoundsText, value, StringComparison.Ordinal))
            {
                return;
            }

            _buttonSoundsText = value;
            OnPropertyChanged();
        }
    }

    public ICommand HapticFeedbackOptionChangedCmd { get; }

    public string HapticFeedbackState
    {
        get => _hapticFeedbackState;
        set
        {
            if (string.Equals(_hapticFeedbackState, value, StringComparison.Ordinal))
            {
                return;
            }

            _hapticFeedbackState = value;
            OnPropertyChanged();
        }
    }

    public string HapticFeedbackText
    {
        get => _hapticFeedbackText;
        set
        {
            if (string.Equals(_hapticFeedbackText, value, StringComparison.Ordinal))
            {
                return;
            }

            _hapticFeedbackText = value;
            OnPropertyChanged();
        }
    }
}
