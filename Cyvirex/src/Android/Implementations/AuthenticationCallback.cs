/*
 * Adapts the AndroidX biometric prompt callback to .NET events. Each of the three overridden
 * callbacks first runs the base implementation, then raises a matching event with a null sender.
 * The error event carries the integer error code, the success event carries the
 * AuthenticationResult boxed as object, and the failed event carries no data. Handlers are held by
 * weak event managers, so subscribing does not keep the subscriber alive.
 */
using System;
using AndroidX.Biometric;
using AndroidX.Fragment.App;
using Xamarin.CommunityToolkit.Helpers;

namespace Cyvirex.Android.Implementations
{
    public class AuthenticationCallback : BiometricPrompt.AuthenticationCallback
    {
        /// <summary>
        /// There is one weak event manager per event, and each is reached only through its event's
        /// add and remove accessors.
        /// </summary>
        private readonly WeakEventManager<int> _onAuthError;
        private readonly DelegateWeakEventManager _onAuthFailed;
        private readonly WeakEventManager<object> _onAuthSuccess;

        public AuthenticationCallback()
        {
            _onAuthError = new WeakEventManager<int>();
            _onAuthFailed = new DelegateWeakEventManager();
            _onAuthSuccess = new WeakEventManager<object>();
        }

        internal event EventHandler<int> OnAuthError
        {
            add => _onAuthError.AddEventHandler(value);
            remove => _onAuthError.RemoveEventHandler(value);
        }

        internal event EventHandler OnAuthFailed
        {
            add => _onAuthFailed.AddEventHandler(value);
            remove => _onAuthFailed.RemoveEventHandler(value);
        }

        internal event EventHandler<object> OnAuthSuccess
        {
            add => _onAuthSuccess.AddEventHandler(value);
            remove => _onAuthSuccess.RemoveEventHandler(value);
        }

        public override void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString)
        {
            base.OnAuthenticationError(errorCode, errString);
            // nameof(OnAuthError) matches the name the add accessor registers handlers under
            // through the caller member name, so the raise finds them.
            _onAuthError.RaiseEvent(null, errorCode, nameof(OnAuthError));
        }

        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();
            _onAuthFailed.RaiseEvent(null, null, nameof(OnAuthFailed));
        }

        public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);
            _onAuthSuccess.RaiseEvent(null, result, nameof(OnAuthSuccess));
        }
    }
}
