// Stands in for Android.Provider, Android.Runtime, Android.Telephony and Android.Util of the
// Xamarin.Android bindings.
using System;
using Android.Content;

namespace Android.Provider
{
    public static class CalendarContract
    {
        public static class Events
        {
            public static Android.Net.Uri ContentUri { get; } = new Android.Net.Uri("content://com.android.calendar/events");
        }
    }

    public static class Settings
    {
        public static class Global
        {
            public const string DataRoaming = "data_roaming";

            // The phone's global settings; asking for one it does not have fails, as on Android.
            public static int GetInt(ContentResolver cr, string name) => name switch
            {
                DataRoaming => 0,
                _ => throw new Java.Lang.Exception("SettingNotFoundException: " + name),
            };
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        // The generated resource ids are already final here: nothing to update.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Telephony
{
    /// <summary>The phone's SIM and carrier.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        public string NetworkOperatorName => "Stand-in Mobile";
        public string SimCountryIso => "us";
        public string NetworkOperator => "310260";
    }

    public sealed class SmsManager : Java.Lang.Object
    {
        [Obsolete]
        public static SmsManager Default { get; } = new SmsManager();
    }
}

namespace Android.Util
{
    public sealed class DisplayMetrics : Java.Lang.Object
    {
        internal DisplayMetrics(float density) => Density = density;
        internal float Density { get; }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit == ComplexUnitType.Dip ? value * metrics.Density : value;
    }
}
