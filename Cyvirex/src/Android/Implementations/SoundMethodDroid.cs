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

            int? stream = (Platform.CurrentActivity.ApplicationContext?.GetSystemService(Context.AudioService) as AudioManager)?.GetStreamVolume(Stream.Music);
            if (stream is >= 1 and  < 5)
            {
                silentMode = "Phone volume set low.";
            }

            if (stream < 1)
            {
                silentMode = "Phone volume set to zero.";
            }

            return Task.FromResult(silentMode);
        }
    }
}
