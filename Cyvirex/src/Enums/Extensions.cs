/*
 * Maps the app's enums to display strings, channel identifiers, icon glyphs, numeric values and
 * platform theme values, and parses some strings back into enums. Most mappings throw
 * InvalidEnumArgumentException for a value they do not list, even when the input is a string.
 * ToTwoLetterLanguageCode is the exception: it falls back to "en". The biometric helpers branch on
 * Device.RuntimePlatform. The theme helpers read Application.Current, so they need a running app.
 */
using System.ComponentModel;
using Cyvirex.App;
using Xamarin.Forms;

namespace Cyvirex.Enums
{
    public static class Extensions
    {
        #region AndroidChannelId
        /// <summary>
        /// Returns the identifier string for a channel. GetDisplayName returns a different,
        /// human-readable string for the same value; for example, Channel1 gives "channel_01" here
        /// and "Channel1" there.
        /// </summary>
        public static string GetId(this AndroidChannelId androidChannelId) => androidChannelId switch
        {
            AndroidChannelId.None => "None",
            AndroidChannelId.Channel1 => "channel_01",
            AndroidChannelId.Channel2 => "channel_02",
            _ => throw new InvalidEnumArgumentException(string.Format("Unhandled value: {0}", androidChannelId))
        };

        public static string GetDisplayName(this AndroidChannelId androidChannelId) => androidChannelId switch
        {
            AndroidChannelId.None => "None",
            AndroidChannelId.Channel1 => "Channel1",
            AndroidChannelId.Channel2 => "Channel2",
            _ => throw new InvalidEnumArgumentException(string.Format("Unhandled value: {0}", androidChannelId))
        };
        #endregion

        #region BiometricMethod
        public static string GetBiometricText(this BiometricMethod biometricMethod)
        {
            // On Android, every biometric method other than None gets the same generic text, so
            // Face and Fingerprint are told apart only on other platforms.
            return (Device.RuntimePlatform == "Android") switch
            {
                true => (biometricMethod != BiometricMethod.None) ? "Unlock with biometrics"
                                                                   : "Turn on lock",
                false => biometricMethod switch
                {
                    BiometricMethod.Face => "Unlock with Face ID",
                    BiometricMethod.Fingerprint => "Unlock with Touch ID",
                    BiometricMethod.None => "Turn on lock",
                    _ => throw new InvalidEnumArgumentException($"Unhandlved value {biometricMethod}")
                }
            };
        }


        /// <summary>
        /// On Android, the None glyph is returned for every method, before the switch is reached.
        /// </summary>
        public static string GetBiometricImage(this BiometricMethod biometricMethod)
        {
            if (Device.RuntimePlatform == "Android")
                return "\uF023";
            return biometricMethod switch
            {
                //Face ID
                BiometricMethod.Face => "\uE2FF",

                //Fingerprint
                BiometricMethod.Fingerprint => "\uF577",

                //Default lock open
                BiometricMethod.None => "\uF023",
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {biometricMethod}")
            };
        }
        #endregion

        #region Language
        /// <summary>
        /// Unlisted languages fall back to "en" instead of throwing, unlike LongText below.
        /// </summary>
        public static string ToTwoLetterLanguageCode(this Language lang) => lang switch
        {
            Language.English => "en",
            Language.French => "fr",
            _ => "en"
        };
        public static string LongText(this Language lang) => lang switch
        {
            Language.English => "Selected language is English",
            Language.French => "La langue sélectionnée est le Français",
            _ => throw new InvalidEnumArgumentException($"Unhandled value: {lang}")
        };
        #endregion

        #region OnOff
        public static string Text(this OnOff onOff) => onOff switch
        {
            OnOff.On => "On",
            OnOff.Off => "Off",
            _ => throw new InvalidEnumArgumentException("Unhandled value: " + onOff)
        };
        public static bool ToBool(this OnOff onOff) => onOff switch
        {
            OnOff.On => true,
            OnOff.Off => false,
            _ => throw new InvalidEnumArgumentException("Unhandled value: " + onOff)
        };

        public static int ToInt(this OnOff onOff) => onOff switch
        {
            OnOff.On => 1,
            OnOff.Off => 0,
            _ => throw new InvalidEnumArgumentException("Unhandled value: " + onOff)
        };

        /// <summary>
        /// Inverse of Text. The match is exact and case-sensitive, so "on" or " On" throws.
        /// </summary>
        public static OnOff ToOnOff(this string onOff) => onOff switch
        {
            "On" => OnOff.On,
            "Off" => OnOff.Off,
            _ => throw new InvalidEnumArgumentException("Unhandled value: " + onOff)
        };
        #endregion

        #region ThemeMode
        public static string GetThemeDescription(this ThemeMode theme)
        {
            // Requires Application.Current to be a CyvirexApp, or the cast throws.
            var resourceManager = ((CyvirexApp)Application.Current).ResourceManager;
            return theme switch
            {
                ThemeMode.Automatic => resourceManager.GetString("AutomaticThemeDesc"),
                ThemeMode.LightMode => resourceManager.GetString("LightThemeDesc"),
                ThemeMode.DarkMode => resourceManager.GetString("DarkThemeDesc"),
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {theme}")
            };
        }

        /// <summary>
        /// Automatic is resolved from the current OS theme. Only Light maps to Screen.Light; Dark
        /// and Unspecified both map to Screen.Dark.
        /// </summary>
        public static int GetThemeArrayNumber(this ThemeMode theme) => theme switch
        {
            ThemeMode.Automatic => (int)((Application.Current.RequestedTheme == OSAppTheme.Light) ? Screen.Light : Screen.Dark),
            ThemeMode.LightMode => (int)Screen.Light,
            ThemeMode.DarkMode => (int)Screen.Dark,
            _ => throw new InvalidEnumArgumentException($"Unhandled value: {theme}")
        };

        public static string GetThemeName(this ThemeMode theme) => theme switch
        {
            ThemeMode.Automatic => "Automatic",
            ThemeMode.LightMode => "Light",
            ThemeMode.DarkMode => "Dark",
            _ => throw new InvalidEnumArgumentException($"Unhandled value: {theme}"),
        };

        public static string LongText(this ThemeMode theme) => theme switch
        {
            ThemeMode.Automatic => "The application will use your device theme.",
            ThemeMode.LightMode => "The application will use a light theme.",
            ThemeMode.DarkMode => "The application will use a dark theme.",
            _ => throw new InvalidEnumArgumentException("Unhandled value: " + theme)
        };

        /// <summary>
        /// Accepts exactly the strings that GetThemeName produces, so the pair round-trips. Any
        /// other text, including "LightMode", throws.
        /// </summary>
        public static ThemeMode ToThemeMode(this string theme) => theme switch
        {
            "Automatic" => ThemeMode.Automatic,
            "Light" => ThemeMode.LightMode,
            "Dark" => ThemeMode.DarkMode,
            _ => throw new InvalidEnumArgumentException("Unhandled value: " + theme)
        };

        /// <summary>
        /// Together with ToOSAppTheme below, this forms a one-to-one mapping in which Unspecified
        /// and Automatic correspond.
        /// </summary>
        public static ThemeMode ToThemeMode(this OSAppTheme osAppTheme) => osAppTheme switch
        {
            OSAppTheme.Unspecified => ThemeMode.Automatic,
            OSAppTheme.Light => ThemeMode.LightMode,
            OSAppTheme.Dark => ThemeMode.DarkMode,
            _ => throw new InvalidEnumArgumentException($"Unhandled value: {osAppTheme}")
        };

        public static OSAppTheme ToOSAppTheme(this ThemeMode theme) => theme switch
        {
            ThemeMode.LightMode => OSAppTheme.Light,
            ThemeMode.DarkMode => OSAppTheme.Dark,
            ThemeMode.Automatic => OSAppTheme.Unspecified,
            _ => throw new InvalidEnumArgumentException($"Unhandled value: {theme}")
        };

        #endregion
    }
}
