/*
 * Contract with two void calls: a button sound and haptic feedback.
 */
namespace Cyvirex.Interfaces
{
    public interface IHapticFeedback
    {
        void PlayButtonSound();
        void PlayHapticFeedback();
    }
}
