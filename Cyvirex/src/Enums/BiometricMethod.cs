/*
 * Biometric methods; None is last, so the default value is Face.
 */
namespace Cyvirex.Enums
{
    public enum BiometricMethod
    {
        Face,
        Fingerprint,
        None
    }
}
