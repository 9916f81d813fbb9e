// Stands in for Xamarin.Essentials (replaced whole: the served build throws off-device). Backed
// by the stand-in phone (Stubs.PhoneHost): what the phone knows is read from it, what reaches the
// phone (a browser page, a share sheet) is reported as a device: line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Stubs;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public static class AppInfo
    {
        public static string Name => PhoneHost.AppName;
        public static string VersionString => PhoneHost.AppVersion;
        public static string BuildString => PhoneHost.AppBuild;
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string _name;
        DevicePlatform(string name) => _name = name;
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");
        public bool Equals(DevicePlatform other) => _name == other._name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string _name;
        DeviceIdiom(string name) => _name = name;
        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");
        public static DeviceIdiom Unknown { get; } = new DeviceIdiom("Unknown");
        public bool Equals(DeviceIdiom other) => _name == other._name;
        public override bool Equals(object obj) => obj is DeviceIdiom other && Equals(other);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? string.Empty;
        public static bool operator ==(DeviceIdiom left, DeviceIdiom right) => left.Equals(right);
        public static bool operator !=(DeviceIdiom left, DeviceIdiom right) => !left.Equals(right);
    }

    public enum DeviceType { Unknown, Physical, Virtual }

    /// <summary>The stand-in phone: an Android phone that is not a physical device.</summary>
    public static class DeviceInfo
    {
        public static string Model => "Stand-in phone";
        public static string Manufacturer => "Stand-in";
        public static string Name => "phone";
        public static string VersionString => "13";
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        /// <summary>
        /// DeviceType is always Virtual here, whereas Xamarin.Essentials reports Physical when
        /// running on a real device.
        /// </summary>
        public static DeviceType DeviceType => DeviceType.Virtual;
    }

    public enum DisplayOrientation { Unknown, Portrait, Landscape }
    public enum DisplayRotation { Unknown, Rotation0, Rotation90, Rotation180, Rotation270 }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation, DisplayRotation rotation)
        {
            Width = width; Height = height; Density = density; Orientation = orientation; Rotation = rotation;
        }
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
        public DisplayRotation Rotation { get; }
    }

    public class DisplayInfoChangedEventArgs : EventArgs
    {
        public DisplayInfoChangedEventArgs(DisplayInfo displayInfo) => DisplayInfo = displayInfo;
        public DisplayInfo DisplayInfo { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo
        {
            get
            {
                // Orientation comes only from comparing width with height, so a landscape screen
                // always reports Rotation90; on a device Xamarin.Essentials reads the actual
                // rotation, which can also be 180 or 270.
                var landscape = PhoneHost.ScreenWidth > PhoneHost.ScreenHeight;
                return new DisplayInfo(PhoneHost.ScreenWidth, PhoneHost.ScreenHeight, PhoneHost.Density,
                    landscape ? DisplayOrientation.Landscape : DisplayOrientation.Portrait,
                    landscape ? DisplayRotation.Rotation90 : DisplayRotation.Rotation0);
            }
        }

        // The stand-in phone's screen does not change while the app runs.
        public static event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }
    public enum ConnectionProfile { Unknown, Bluetooth, Cellular, Ethernet, WiFi }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles)
        {
            NetworkAccess = access;
            ConnectionProfiles = connectionProfiles;
        }
        public NetworkAccess NetworkAccess { get; }
        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => PhoneHost.NetworkOn ? NetworkAccess.Internet : NetworkAccess.None;

        /// <summary>
        /// While the network is on, WiFi is the only profile reported, and NetworkAccess is only
        /// ever Internet or None; Xamarin.Essentials reads the device's real connections, which can
        /// be cellular, local or constrained.
        /// </summary>
        public static IEnumerable<ConnectionProfile> ConnectionProfiles
            => PhoneHost.NetworkOn ? new[] { ConnectionProfile.WiFi } : Array.Empty<ConnectionProfile>();

        static EventHandler<ConnectivityChangedEventArgs> _connectivityChanged;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add
            {
                if (_connectivityChanged == null) PhoneHost.NetworkChanged += OnNetworkChanged;
                _connectivityChanged += value;
            }
            remove
            {
                _connectivityChanged -= value;
                if (_connectivityChanged == null) PhoneHost.NetworkChanged -= OnNetworkChanged;
            }
        }

        // Android delivers the change on the main thread.
        static void OnNetworkChanged()
        {
            var args = new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles);
            MainThread.BeginInvokeOnMainThread(() => _connectivityChanged?.Invoke(null, args));
        }
    }

    public static class FileSystem
    {
        public static string AppDataDirectory => PhoneHost.AppDataDirectory;
    }

    public enum BrowserLaunchMode { SystemPreferred, External }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        /// <summary>
        /// Nothing opens here and the task is already complete; the uri is only printed as a device
        /// line, where Xamarin.Essentials hands it to the system browser.
        /// </summary>
        public static Task OpenAsync(Uri uri)
        {
            PhoneHost.Report("browser opens " + uri.AbsoluteUri);
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrEmpty(request.Text) && string.IsNullOrEmpty(request.Uri))
                throw new ArgumentException("Both the Text and Uri are invalid. Make sure to include at least one of them in the request.");
            // No share UI appears: the request's non-empty fields are printed as one device line
            // instead of showing the system share sheet as Xamarin.Essentials does.
            var parts = new[] { ("title", request.Title), ("subject", request.Subject), ("text", request.Text), ("uri", request.Uri) }
                .Where(p => !string.IsNullOrEmpty(p.Item2)).Select(p => $"{p.Item1} \"{p.Item2}\"");
            PhoneHost.Report("share sheet: " + string.Join(", ", parts));
            return Task.CompletedTask;
        }
    }

    public static class MainThread
    {
        public static bool IsMainThread => PhoneHost.Loop.IsMainThread;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action();
            else PhoneHost.Loop.BeginInvoke(action);
        }
    }

    /// <summary>Preferences kept as JSON in the app's data folder, read afresh on each call.</summary>
    public static class Preferences
    {
        static readonly object gate = new object();
        static string FilePath(string sharedName) => Path.Combine(PhoneHost.AppDataDirectory, (sharedName ?? "preferences") + ".json");

        static Dictionary<string, string> Load(string sharedName)
        {
            var path = FilePath(sharedName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>() : new Dictionary<string, string>();
        }

        /// <summary>
        /// Only string values are kept here, each in a JSON file named after sharedName
        /// (preferences.json when null); Xamarin.Essentials also stores bool, int, double and other
        /// types, on Android in SharedPreferences.
        /// </summary>
        public static string Get(string key, string defaultValue, string sharedName = null)
        {
            lock (gate) return Load(sharedName).TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value, string sharedName = null)
        {
            lock (gate)
            {
                var all = Load(sharedName);
                if (value == null) all.Remove(key); else all[key] = value;
                File.WriteAllText(FilePath(sharedName), JsonConvert.SerializeObject(all));
            }
        }
    }

    /// <summary>
    /// The versions launched so far, kept in the app's data folder. One launch is recorded per app
    /// start on the phone (per main loop and data folder).
    /// </summary>
    public static class VersionTracking
    {
        const string sharedName = "versiontracking";
        static readonly object gate = new object();
        static (MainLoop, string) _trackedFor;
        static bool _firstLaunchEver, _firstLaunchForVersion;

        public static void Track() => Ensure();

        static void Ensure()
        {
            lock (gate)
            {
                var key = (PhoneHost.Loop, PhoneHost.AppDataDirectory);
                if (_trackedFor == key) return;
                _trackedFor = key;

                var versions = Preferences.Get("versions", null, sharedName)?.Split('|').ToList() ?? new List<string>();
                _firstLaunchEver = versions.Count == 0;
                _firstLaunchForVersion = !versions.Contains(CurrentVersion);
                if (_firstLaunchForVersion)
                    Preferences.Set("versions", string.Join("|", versions.Append(CurrentVersion)), sharedName);
            }
        }

        public static string CurrentVersion => AppInfo.VersionString;
        public static string CurrentBuild => AppInfo.BuildString;
        public static bool IsFirstLaunchEver { get { Ensure(); return _firstLaunchEver; } }
        public static bool IsFirstLaunchForCurrentVersion { get { Ensure(); return _firstLaunchForVersion; } }
    }
}
