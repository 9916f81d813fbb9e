/*
 * Serves localized UI strings from the embedded resource set named App.Resx.AppResources, through
 * one static property per key. All properties share a single ResourceManager, built on first use,
 * and a single static culture. Each property read passes that culture to GetString, so changing
 * Culture affects every later read across the app. With Culture left null, lookups fall back to
 * the current thread's UI culture, and a key missing from every culture yields null.
 */
namespace App.Resx {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        /// <summary>
        /// Cached manager shared by every property. It stays null until ResourceManager is first
        /// read, so setting Culture alone loads nothing.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture handed to every GetString call. It is null by default, which makes the manager
        /// use the calling thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal constructor carrying a suppression for the uncalled-code analysis rule. All
        /// readable members are static, so no instance is needed to get a string.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Creation is lazy and takes no lock, so concurrent first reads may each build a
                // manager and the last assignment is kept. Each one reads the same embedded
                // resource, so lookups return the same strings either way.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded resource's manifest name, which is the
                    // namespace plus the file name. If one is renamed without the other, the first
                    // GetString throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("App.Resx.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property reads the key spelled exactly like its own name. Renaming a property
        /// without renaming the resource key, or the reverse, makes the lookup return null instead
        /// of failing.
        /// </summary>
        internal static string AboutPage {
            get {
                return ResourceManager.GetString("AboutPage", resourceCulture);
            }
        }
        
        internal static string Accept {
            get {
                return ResourceManager.GetString("Accept", resourceCulture);
            }
        }
        
        internal static string AlertMessage {
            get {
                return ResourceManager.GetString("AlertMessage", resourceCulture);
            }
        }
        
        internal static string AutomaticThemeDesc {
            get {
                return ResourceManager.GetString("AutomaticThemeDesc", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string ConfigPage {
            get {
                return ResourceManager.GetString("ConfigPage", resourceCulture);
            }
        }
        
        internal static string DarkThemeDesc {
            get {
                return ResourceManager.GetString("DarkThemeDesc", resourceCulture);
            }
        }
        
        internal static string DataAccessPage {
            get {
                return ResourceManager.GetString("DataAccessPage", resourceCulture);
            }
        }
        
        internal static string LanguageDescription {
            get {
                return ResourceManager.GetString("LanguageDescription", resourceCulture);
            }
        }
        
        internal static string LightThemeDesc {
            get {
                return ResourceManager.GetString("LightThemeDesc", resourceCulture);
            }
        }
        
        internal static string MainPage {
            get {
                return ResourceManager.GetString("MainPage", resourceCulture);
            }
        }
        
        internal static string NavigationPage {
            get {
                return ResourceManager.GetString("NavigationPage", resourceCulture);
            }
        }
        
        internal static string NotificationPage {
            get {
                return ResourceManager.GetString("NotificationPage", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string OpenAlert {
            get {
                return ResourceManager.GetString("OpenAlert", resourceCulture);
            }
        }
        
        internal static string SelectLanguage1 {
            get {
                return ResourceManager.GetString("SelectLanguage1", resourceCulture);
            }
        }
        
        internal static string SelectLanguage2 {
            get {
                return ResourceManager.GetString("SelectLanguage2", resourceCulture);
            }
        }
        
        internal static string SettingsPage {
            get {
                return ResourceManager.GetString("SettingsPage", resourceCulture);
            }
        }
        
        internal static string ThemeInstruction1 {
            get {
                return ResourceManager.GetString("ThemeInstruction1", resourceCulture);
            }
        }
        
        internal static string ThemeInstruction2 {
            get {
                return ResourceManager.GetString("ThemeInstruction2", resourceCulture);
            }
        }
    }
}
