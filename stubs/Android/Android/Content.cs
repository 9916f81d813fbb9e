// Stands in for Android.Content, Android.Content.PM and Android.Content.Res of the Xamarin.Android
// bindings: contexts, intents, system services and resources.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Telephony;
using Android.Util;
using Stubs;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AudioService = "audio";
        public const string VibratorManagerService = "vibrator_manager";
        public const string VibratorService = "vibrator";
        public const string TelephonyService = "phone";
        public const string ConnectivityService = "connectivity";

        // The phone's system services, one of each for every context, as on a device.
        static readonly Dictionary<string, Java.Lang.Object> Services = new Dictionary<string, Java.Lang.Object>
        {
            [AudioService] = new AudioManager(),
            [VibratorService] = new Vibrator(),
            [TelephonyService] = new TelephonyManager(),
            [ConnectivityService] = new ConnectivityManager(),
        };

        static Context() => Services[VibratorManagerService] = new VibratorManager((Vibrator)Services[VibratorService]);

        public Java.Lang.Object GetSystemService(string name) => Services.TryGetValue(name, out var service) ? service : null;

        public virtual Context ApplicationContext => this;

        public Resources Resources { get; } = new Resources();

        public ContentResolver ContentResolver { get; } = new ContentResolver();
    }

    public sealed class ContentResolver : Java.Lang.Object
    {
    }

    public sealed class IntentSender : Java.Lang.Object
    {
        readonly string _description;
        internal IntentSender(string description) => _description = description;
        public override string ToString() => _description;
    }

    [Flags]
    public enum ActivityFlags
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionInsert = "android.intent.action.INSERT";

        readonly string _action;
        Android.Net.Uri _data;
        string _type;
        readonly List<(string key, object value)> _extras = new List<(string, object)>();

        public Intent(string action) => _action = action;

        public Intent SetData(Android.Net.Uri data)
        {
            _data = data;
            _type = null;
            return this;
        }

        // As on Android, setting the type clears the data.
        public Intent SetType(string type)
        {
            _type = type;
            _data = null;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);

        Intent Put(string name, object value)
        {
            _extras.RemoveAll(e => e.key == name);
            _extras.Add((name, value));
            return this;
        }

        /// <summary>
        /// Extras are listed key by key here; Android's own Intent text only notes that extras are
        /// present.
        /// </summary>
        public override string ToString() =>
            "Intent { act=" + _action
            + (_data != null ? " dat=" + _data : "")
            + (_type != null ? " typ=" + _type : "")
            + (_extras.Count > 0 ? " extras={" + string.Join(", ", _extras.Select(e => e.key + "=" + (e.value is bool b ? (b ? "true" : "false") : e.value))) + "}" : "")
            + " }";
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
    }

    public enum ScreenOrientation
    {
        FullUser = 13,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}

namespace Android.Content.Res
{
    public sealed class Resources : Java.Lang.Object
    {
        public Configuration Configuration { get; } = new Configuration();

        public DisplayMetrics DisplayMetrics => new DisplayMetrics((float)PhoneHost.Density);

        // Framework ids are named "android:id/NAME"; the phone knows the ones its views carry.
        internal static readonly string[] FrameworkIds = { "android:id/search_plate", "android:id/search_mag_icon", "android:id/search_close_btn" };

        /// <summary>
        /// Only the names in FrameworkIds resolve, to consecutive ids from 0x01020001, and defType
        /// and defPackage are ignored; any other name gives 0. Android looks up any resource this
        /// way, including a bare name with its type and package given.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var index = Array.IndexOf(FrameworkIds, name);
            return index < 0 ? 0 : 0x01020000 + index + 1;
        }
    }

    public sealed class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// A fixed value of day mode on a normal screen, whatever the phone is set to, where
        /// Android reports the device's current mode.
        /// </summary>
        public UiMode UiMode => UiMode.NightNo | UiMode.TypeNormal;
    }

    [Flags]
    public enum UiMode
    {
        TypeNormal = 0x01,
        NightNo = 0x10,
        NightYes = 0x20,
    }
}
