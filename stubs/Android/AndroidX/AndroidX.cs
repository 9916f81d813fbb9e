// Stands in for the AndroidX bindings the Android code calls: SplashScreen, Core (WindowCompat,
// TextViewCompat), Biometric, Fragment, AppCompat and CardView.
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Util.Concurrent;
using Stubs;

namespace AndroidX.Core.SplashScreen
{
    public sealed class SplashScreen : Java.Lang.Object
    {
        public static SplashScreen InstallSplashScreen(Activity activity)
        {
            PhoneHost.Report("splash screen shown for " + activity.GetType().Name);
            return new SplashScreen();
        }
    }
}

namespace AndroidX.Core.View
{
    public static class WindowCompat
    {
        /// <summary>
        /// Returns a new controller that ignores the window and view: its setters only report and
        /// have no getters, where AndroidX changes that window's bar icons.
        /// </summary>
        public static WindowInsetsControllerCompat GetInsetsController(Window window, Android.Views.View view) => new WindowInsetsControllerCompat();
    }

    public sealed class WindowInsetsControllerCompat : Java.Lang.Object
    {
        // Light bars carry dark icons.
        public bool AppearanceLightStatusBars
        {
            set => PhoneHost.Report("status bar icons " + (value ? "dark" : "light"));
        }

        public bool AppearanceLightNavigationBars
        {
            set => PhoneHost.Report("navigation bar icons " + (value ? "dark" : "light"));
        }
    }
}

namespace AndroidX.Core.Widget
{
    public static class TextViewCompat
    {
        public static void SetAutoSizeTextTypeWithDefaults(TextView textView, int autoSizeTextType) =>
            textView.AutoSizeTextType = (AutoSizeTextType)autoSizeTextType;
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.Biometric
{
    public class BiometricManager : Java.Lang.Object
    {
        public const int BiometricSuccess = 0;

        public static BiometricManager From(Context context) => new BiometricManager();

        // The phone has one fingerprint enrolled.
        public int CanAuthenticate(int authenticators) => BiometricSuccess;

        public static class Authenticators
        {
            public const int BiometricWeak = 255;
            public const int DeviceCredential = 32768;
        }
    }

    public class BiometricPrompt : Java.Lang.Object
    {
        const int ErrorUserCanceled = 10;

        /// <summary>The prompt on the screen, waiting for a finger on the sensor or the back key.</summary>
        internal static BiometricPrompt Shown { get; set; }

        readonly IExecutor _executor;
        readonly AuthenticationCallback _callback;

        public BiometricPrompt(AndroidX.Fragment.App.FragmentActivity activity, IExecutor executor, AuthenticationCallback callback)
        {
            _executor = executor;
            _callback = callback;
        }

        /// <summary>Shows the prompt; what the user does then is given to the callback on the executor.</summary>
        public void Authenticate(PromptInfo info)
        {
            PhoneHost.Report("biometric prompt: " + info);
            Shown = this;
        }

        /// <summary>A finger on the sensor: the enrolled one succeeds and closes the prompt; another is a failed attempt and the prompt stays.</summary>
        internal void Touch(bool enrolled)
        {
            if (!enrolled)
            {
                Deliver(_callback.OnAuthenticationFailed);
                return;
            }
            Shown = null;
            Deliver(() => _callback.OnAuthenticationSucceeded(new AuthenticationResult()));
        }

        /// <summary>The back key: the prompt closes with the user's cancel error.</summary>
        internal void Cancel()
        {
            Shown = null;
            Deliver(() => _callback.OnAuthenticationError(ErrorUserCanceled, new Java.Lang.String("Authentication canceled by user")));
        }

        void Deliver(Action callback)
        {
            // Any other executor is bypassed, and the callback runs at once on the caller's
            // thread; AndroidX always hands it to the given executor.
            if (_executor is SingleThreadExecutor worker) worker.Execute(callback);
            else callback();
        }

        public sealed class PromptInfo : Java.Lang.Object
        {
            internal string Title, Subtitle, Description;
            internal bool ConfirmationRequired;
            internal int AllowedAuthenticators;

            public override string ToString() =>
                $"\"{Title}\", \"{Subtitle}\", \"{Description}\", authenticators {AllowedAuthenticators}, confirmation {(ConfirmationRequired ? "required" : "not required")}";

            public sealed class Builder : Java.Lang.Object
            {
                readonly PromptInfo _info = new PromptInfo();

                public Builder SetTitle(string title) { _info.Title = title; return this; }
                public Builder SetSubtitle(string subtitle) { _info.Subtitle = subtitle; return this; }
                public Builder SetDescription(string description) { _info.Description = description; return this; }
                public Builder SetConfirmationRequired(bool confirmationRequired) { _info.ConfirmationRequired = confirmationRequired; return this; }
                public Builder SetAllowedAuthenticators(int allowedAuthenticators) { _info.AllowedAuthenticators = allowedAuthenticators; return this; }
                /// <summary>
                /// Nothing is checked here; AndroidX throws IllegalArgumentException when the title
                /// is empty, or when no negative button text is set and device credential is not
                /// allowed.
                /// </summary>
                public PromptInfo Build() => _info;
            }
        }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString) =>
                PhoneHost.Report($"biometric error {errorCode}: {errString}");

            public virtual void OnAuthenticationFailed() => PhoneHost.Report("biometric not recognised");

            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) => PhoneHost.Report("biometric accepted");
        }

        public sealed class AuthenticationResult : Java.Lang.Object
        {
        }
    }
}
