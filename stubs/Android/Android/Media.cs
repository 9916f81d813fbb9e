// Stands in for Android.Media of the Xamarin.Android bindings: the phone's audio manager.
using Stubs;

namespace Android.Media
{
    public enum SoundEffect
    {
        KeypressStandard = 5,
    }

    public enum Stream
    {
        Music = 3,
    }

    public class AudioManager : Java.Lang.Object
    {
        public void PlaySoundEffect(SoundEffect effectType, float volume) =>
            PhoneHost.Report($"sound effect {effectType}, volume {volume}");

        public int GetStreamVolume(Stream streamType) => streamType == Stream.Music ? PhoneHost.MediaVolume : 0;
    }
}
