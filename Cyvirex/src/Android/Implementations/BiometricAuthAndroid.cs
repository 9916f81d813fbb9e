/*
 * Implements the app's biometric interface on Android by showing an AndroidX BiometricPrompt and
 * passing its outcome on through three weakly held events. Authenticate builds the prompt settings
 * and wires a fresh AuthenticationCallback whose events are forwarded to this object's events. It
 * then shows the prompt over the current activity, which must be a FragmentActivity for the cast
 * to succeed. CanAuthenticate asks BiometricManager about the same authenticator set the prompt
 * allows, so a positive check means the prompt can run.
 */
using System;
using AndroidX.Biometric;
using AndroidX.Fragment.App;
using Cyvirex.Enums;
using Cyvirex.Interfaces;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;

namespace Cyvirex.Android.Implementations
{
    public class BiometricAuthAndroid : IBiometricAuth
    {
        private readonly WeakEventManager<int> _onAuthError;
        private readonly DelegateWeakEventManager _onAuthFailed;
        private readonly WeakEventManager<object> _onAuthSuccess;

        /// <summary>
        /// Allows weak biometrics or the device PIN, pattern or password. The same flags drive both
        /// the availability check and the prompt, so the two agree.
        /// </summary>
        private const int AllowedAuthenticators = BiometricManager.Authenticators.BiometricWeak | BiometricManager.Authenticators.DeviceCredential;

        // One worker thread serves the callbacks of every prompt, so none is left behind per prompt.
        private static readonly Java.Util.Concurrent.IExecutorService PromptExecutor = Java.Util.Concurrent.Executors.NewSingleThreadExecutor();

        public BiometricAuthAndroid()
        {
            _onAuthError = new WeakEventManager<int>();
            _onAuthFailed = new DelegateWeakEventManager();
            _onAuthSuccess = new WeakEventManager<object>();
        }

        #region IBiometricAuth implementation
        public event EventHandler<int> OnAuthError
        {
            add => _onAuthError.AddEventHandler(value);
            remove => _onAuthError.RemoveEventHandler(value);
        }

        public event EventHandler OnAuthFailed
        {
            add => _onAuthFailed.AddEventHandler(value);
            remove => _onAuthFailed.RemoveEventHandler(value);
        }

        public event EventHandler<object> OnAuthSuccess
        {
            add => _onAuthSuccess.AddEventHandler(value);
            remove => _onAuthSuccess.RemoveEventHandler(value);
        }

        public void Authenticate(string title, string subTitle, string description)
        {
            var promptInfo = new global::AndroidX.Biometric.BiometricPrompt.PromptInfo.Builder()
                .SetTitle(title)
                .SetConfirmationRequired(false)
                .SetSubtitle(subTitle)
                .SetDescription(description)
                .SetAllowedAuthenticators(AllowedAuthenticators)
                .Build();

            var authenticationCallback = new AuthenticationCallback();
            // Each call wires handlers to a new callback object, so repeated prompts do not pile
            // handlers onto one shared source. The forwarded events also carry a null sender.
            authenticationCallback.OnAuthError += (_, errorCode) => _onAuthError.RaiseEvent(null, errorCode, nameof(OnAuthError));
            authenticationCallback.OnAuthFailed += (_, _) => _onAuthFailed.RaiseEvent(null, null, nameof(OnAuthFailed));
            authenticationCallback.OnAuthSuccess += (_, result) => _onAuthSuccess.RaiseEvent(null, result, nameof(OnAuthSuccess));

            // Callbacks run on the PromptExecutor worker thread rather than the UI thread, so
            // subscribers that touch views must switch to the UI thread themselves.
            using var biometricPrompt = new global::AndroidX.Biometric.BiometricPrompt((FragmentActivity)Platform.CurrentActivity,
                PromptExecutor,
                    authenticationCallback);
            biometricPrompt.Authenticate(promptInfo);
        }

        public bool CanAuthenticate()
        {
            return BiometricManager
                .From(Platform.CurrentActivity)
                .CanAuthenticate(AllowedAuthenticators) == BiometricManager.BiometricSuccess;
        }

        public BiometricMethod GetAvailableBiometricMethods()
        {
            // Any positive check reports Fingerprint, even when the device credential is the only
            // usable authenticator.
            return CanAuthenticate() ? BiometricMethod.Fingerprint : BiometricMethod.None;
        }
        #endregion
    }
}
