/*
 * Describes the media stream volume as a message. A volume of 1 to 4 gives the low-volume text and
 * 0 gives the zero-volume text. Any other value gives an empty string, including 5 and above or
 * null when no AudioManager is available, since null fails both comparisons.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Media;
using Cyvirex.Interfaces;
using Xamarin.Essentials;

namespace Cyvirex.Android.Implementations
{
    public class SoundMethodDroid : ISoundMethod
    {
        public Task<string> IsDeviceSilent()
        {
            string silentMode = "";

            int? musicVolume = (Platform.CurrentActivity.ApplicationContext?.GetSystemService(Context.AudioService) as AudioManager)?.GetStreamVolume(Stream.Music);
            if (musicVolume is >= 1 and  < 5)
            {
                silentMode = "Phone volume set low.";
            }

            if (musicVolume < 1)
            {
                silentMode = "Phone volume set to zero.";
            }

            return Task.FromResult(silentMode);
        }
    }
}
