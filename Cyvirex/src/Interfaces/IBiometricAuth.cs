/*
 * Contract for a biometric prompt that Authenticate shows with three texts. Authenticate returns
 * nothing, so its outcome is reported through the error, failure and success events.
 */
using System;
using Cyvirex.Enums;

namespace Cyvirex.Interfaces
{
    public interface IBiometricAuth
    {
        event EventHandler<int> OnAuthError;
        event EventHandler OnAuthFailed;
        event EventHandler<object> OnAuthSuccess;
        void Authenticate(string title, string subTitle, string description);
        bool CanAuthenticate();
        BiometricMethod GetAvailableBiometricMethods();
    }
}
