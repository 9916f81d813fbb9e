/*
 * Gives short feedback for button presses on Android. PlayButtonSound plays the standard key-press
 * sound effect through the AudioManager, and PlayHapticFeedback runs a 50 ms vibration. The
 * vibrator is obtained through VibratorManager on API 31 and later and through the older vibrator
 * service below that. The vibration itself uses VibrationEffect on API 26 and later and the plain
 * duration overload before that.
 */
using Android.Content;
using Android.Media;
using Cyvirex.Interfaces;
using Xamarin.Essentials;
namespace Cyvirex.Android.Implementations
{
    public class HapticFeedbackAndroid : IHapticFeedback
    {
        public void PlayButtonSound()
        {
            AudioManager audioManager = (AudioManager)Platform.CurrentActivity.GetSystemService(Context.AudioService);
            audioManager.PlaySoundEffect(SoundEffect.KeypressStandard, 100);

        }

        public void PlayHapticFeedback()
        {
            global::Android.OS.Vibrator vibrator = null;

            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 31)
                vibrator = ((global::Android.OS.VibratorManager)Platform.CurrentActivity.GetSystemService(Context.VibratorManagerService)).DefaultVibrator;
            else
                vibrator = (global::Android.OS.Vibrator)Platform.CurrentActivity.GetSystemService(Context.VibratorService);

            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 26)
            {

                vibrator.Vibrate(global::Android.OS.VibrationEffect.CreateOneShot(50, global::Android.OS.VibrationEffect.DefaultAmplitude));
            }
            else
            {
                vibrator.Vibrate(50);
            }

        }
    }
}
