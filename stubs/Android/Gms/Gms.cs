// Stands in for Google Play services' Identity sign-in and Tasks bindings. The phone has no Google
// account, so a sign-in ends in failure.
using Android.App;
using Stubs;

namespace Android.Gms.Tasks
{
    public interface IOnSuccessListener
    {
        void OnSuccess(Java.Lang.Object result);
    }

    public interface IOnFailureListener
    {
        void OnFailure(Java.Lang.Exception e);
    }

    /// <summary>A finished piece of work; its listeners are called on the main thread.</summary>
    public abstract class Task : Java.Lang.Object
    {
        internal Java.Lang.Object Result;
        internal Java.Lang.Exception Exception;

        /// <summary>
        /// The activity argument is ignored here; in Play services it ties the listener to that
        /// activity, which drops it when the activity stops.
        /// </summary>
        public Task AddOnSuccessListener(Activity activity, IOnSuccessListener listener)
        {
            if (Exception == null) PhoneHost.Loop.BeginInvoke(() => listener.OnSuccess(Result));
            return this;
        }

        public Task AddOnFailureListener(Activity activity, IOnFailureListener listener)
        {
            if (Exception != null) PhoneHost.Loop.BeginInvoke(() => listener.OnFailure(Exception));
            return this;
        }
    }

    internal sealed class CompletedTask : Task
    {
        public CompletedTask(Java.Lang.Object result, Java.Lang.Exception exception) => (Result, Exception) = (result, exception);
    }
}

namespace Android.Gms.Auth.Api.Identity
{
    using Android.Gms.Tasks;

    public static class Identity
    {
        /// <summary>
        /// The activity is ignored in this stub, and each call makes a new client.
        /// </summary>
        public static ISignInClient GetSignInClient(Activity activity) => new SignInClient();
    }

    public interface ISignInClient
    {
        Task BeginSignIn(BeginSignInRequest signInRequest);
        Task SignOut();
    }

    sealed class SignInClient : Java.Lang.Object, ISignInClient
    {
        /// <summary>
        /// Every request fails here, whatever its options, which are only reported; Play services
        /// would look for a saved credential or Google account to offer.
        /// </summary>
        public Task BeginSignIn(BeginSignInRequest signInRequest)
        {
            PhoneHost.Report("sign-in requested: " + signInRequest);
            PhoneHost.Report("sign-in failed: no Google account on the phone");
            return new CompletedTask(null, new Java.Lang.Exception("16: Cannot find a matching credential."));
        }

        /// <summary>
        /// Sign-out here only reports and always succeeds; no stored sign-in state is cleared.
        /// </summary>
        public Task SignOut()
        {
            PhoneHost.Report("signed out");
            return new CompletedTask(null, null);
        }
    }

    public sealed class BeginSignInResult : Java.Lang.Object
    {
        internal BeginSignInResult(PendingIntent pendingIntent) => PendingIntent = pendingIntent;
        public PendingIntent PendingIntent { get; }
    }

    public sealed class BeginSignInRequest : Java.Lang.Object
    {
        PasswordRequestOptions _password;
        GoogleIdTokenRequestOptions _googleIdToken;
        bool _autoSelect;

        public static Builder InvokeBuilder() => new Builder();

        public override string ToString() => $"{_password}, {_googleIdToken}, auto-select {_autoSelect}";

        public sealed class Builder : Java.Lang.Object
        {
            readonly BeginSignInRequest _request = new BeginSignInRequest();
            public Builder SetPasswordRequestOptions(PasswordRequestOptions options) { _request._password = options; return this; }
            public Builder SetGoogleIdTokenRequestOptions(GoogleIdTokenRequestOptions options) { _request._googleIdToken = options; return this; }
            public Builder SetAutoSelectEnabled(bool enabled) { _request._autoSelect = enabled; return this; }
            public BeginSignInRequest Build() => _request;
        }

        public sealed class PasswordRequestOptions : Java.Lang.Object
        {
            bool _supported;
            public static Builder InvokeBuilder() => new Builder();
            public override string ToString() => "passwords " + (_supported ? "supported" : "not supported");

            public sealed class Builder : Java.Lang.Object
            {
                readonly PasswordRequestOptions _options = new PasswordRequestOptions();
                public Builder SetSupported(bool supported) { _options._supported = supported; return this; }
                public PasswordRequestOptions Build() => _options;
            }
        }

        public sealed class GoogleIdTokenRequestOptions : Java.Lang.Object
        {
            bool _supported, _filterByAuthorizedAccounts;
            string _serverClientId;
            public static Builder InvokeBuilder() => new Builder();
            public override string ToString() =>
                $"Google ID tokens {(_supported ? "supported" : "not supported")} for server client {_serverClientId}, authorized accounts only {_filterByAuthorizedAccounts}";

            public sealed class Builder : Java.Lang.Object
            {
                readonly GoogleIdTokenRequestOptions _options = new GoogleIdTokenRequestOptions();
                public Builder SetSupported(bool supported) { _options._supported = supported; return this; }
                public Builder SetServerClientId(string serverClientId) { _options._serverClientId = serverClientId; return this; }
                public Builder SetFilterByAuthorizedAccounts(bool filter) { _options._filterByAuthorizedAccounts = filter; return this; }
                public GoogleIdTokenRequestOptions Build() => _options;
            }
        }
    }
}
