// Stands in for Android.OS of the Xamarin.Android bindings: bundles, the build version and the
// vibrator.
using Stubs;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        Tiramisu = 33,
    }

    public static class Build
    {
        public static class VERSION
        {
            // The phone runs Android 13.
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public sealed class VibrationEffect : Java.Lang.Object
    {
        public const int DefaultAmplitude = -1;

        readonly long _milliseconds;
        readonly int _amplitude;
        VibrationEffect(long milliseconds, int amplitude) => (_milliseconds, _amplitude) = (milliseconds, amplitude);

        public static VibrationEffect CreateOneShot(long milliseconds, int amplitude) => new VibrationEffect(milliseconds, amplitude);

        public override string ToString() => $"{_milliseconds} ms, amplitude {(_amplitude == DefaultAmplitude ? "default" : _amplitude.ToString())}";
    }

    public class Vibrator : Java.Lang.Object
    {
        /// <summary>
        /// Only reports the effect; no VIBRATE permission is checked, which Android requires.
        /// </summary>
        public void Vibrate(VibrationEffect vibe) => PhoneHost.Report("vibrate " + vibe);

        [System.Obsolete("deprecated")]
        public void Vibrate(long milliseconds) => PhoneHost.Report($"vibrate {milliseconds} ms");
    }

    public class VibratorManager : Java.Lang.Object
    {
        internal VibratorManager(Vibrator vibrator) => DefaultVibrator = vibrator;
        public Vibrator DefaultVibrator { get; }
    }
}
