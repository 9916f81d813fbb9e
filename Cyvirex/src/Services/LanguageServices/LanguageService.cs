/*
 * Applies the language stored in BaseConfigService as the default culture for new threads, and
 * raises PreferredLanguageChanged with its two-letter code when that changes the culture.
 */
using System;
using System.Globalization;
using Xamarin.CommunityToolkit.Helpers;
using Cyvirex.Enums;
using Cyvirex.Services.BaseConfigServices;

namespace Cyvirex.Services.LanguageServices;

public class LanguageService
{
    /// <summary>
    /// Handlers are held weakly, so a subscriber that never unsubscribes can still be garbage
    /// collected.
    /// </summary>
    private readonly WeakEventManager<string> _preferredLanguageChangedEventManager;
    
    private readonly BaseConfigService _baseConfigService;
    
    public LanguageService(BaseConfigService baseConfigService)
    {
        _baseConfigService = baseConfigService;
        _preferredLanguageChangedEventManager = new WeakEventManager<string>();
    }

    public event EventHandler<string> PreferredLanguageChanged
    {
        add => _preferredLanguageChangedEventManager.AddEventHandler(value, nameof(PreferredLanguageChanged));
        remove => _preferredLanguageChangedEventManager.RemoveEventHandler(value, nameof(PreferredLanguageChanged));
    }

    public void Initialize()
    {
        SetLanguage();
    }
    
    private void SetLanguage()
    {
        // The UI culture name is compared first, falling back to the general culture. A full name
        // such as "en-US" never equals a two-letter code like "en", so it is replaced and the
        // event fires; if both defaults are null, the language is always applied.
        var culture = CultureInfo.DefaultThreadCurrentUICulture?.Name;
        if(culture == null)
            culture = CultureInfo.DefaultThreadCurrentCulture?.Name;
        var language = ((Language)_baseConfigService.Language).ToTwoLetterLanguageCode();
        if(culture != language)
        {
            CultureInfo.DefaultThreadCurrentCulture = ToCultureInfo(language);   
            CultureInfo.DefaultThreadCurrentUICulture = ToCultureInfo(language);
            OnPreferredLanguageChanged(language);
        }
    }

    private void OnPreferredLanguageChanged(in string culture)
    {
        _preferredLanguageChangedEventManager.RaiseEvent(this, culture, nameof(PreferredLanguageChanged));
    }

    internal static CultureInfo ToCultureInfo(in string culture)
    {
        // A null code maps to a null culture, and useUserOverride false ignores the user's own
        // changes to that culture's settings.
        return culture == null ? null : new CultureInfo(culture, false);
    }
}
