// Stands in for Android.App of the Xamarin.Android bindings: activities, the application context,
// dialogs and the [Activity] attribute.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Stubs;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();

        public override Context ApplicationContext => Application.Context;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>The back key when nothing in the app takes it: the activity finishes.</summary>
        public virtual void OnBackPressed() => PhoneHost.Report($"activity {GetType().Name} finished");

        /// <summary>
        /// Only reports the intent; unlike Android, nothing is started, and an intent that no
        /// activity handles does not throw ActivityNotFoundException.
        /// </summary>
        public void StartActivity(Intent intent) => PhoneHost.Report("start activity: " + intent);

        /// <summary>
        /// Only the sender and request code are reported; the fill-in intent and flags are ignored,
        /// and no result ever comes back, unlike Android, where one does.
        /// </summary>
        public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, ActivityFlags flagsMask, ActivityFlags flagsValues, int extraFlags) =>
            PhoneHost.Report($"start intent sender for result: {intent}, request code {requestCode}");

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Dialog : Java.Lang.Object
    {
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        internal void Dismiss() => DismissEvent?.Invoke(this, EventArgs.Empty);

        /// <summary>The dialog's Cancel button: cancelled, then dismissed.</summary>
        internal void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    public class DatePickerDialog : Dialog
    {
        readonly EventHandler<DateSetEventArgs> _callBack;
        DateTime _date;

        // As on Android, the month is counted from 0.
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
        {
            _callBack = callBack;
            _date = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }

        internal void UpdateDate(DateTime date) => _date = date;

        /// <summary>The dialog's OK button.</summary>
        internal void Confirm()
        {
            _callBack?.Invoke(this, new DateSetEventArgs(_date));
            Dismiss();
        }

        public class DateSetEventArgs : EventArgs
        {
            internal DateSetEventArgs(DateTime date) => Date = date;
            public DateTime Date { get; }
        }
    }

    public class TimePickerDialog : Dialog
    {
        readonly EventHandler<TimeSetEventArgs> _callBack;
        int _hourOfDay, _minute;

        /// <summary>
        /// The context and is24HourView are ignored here; on Android, is24HourView picks the
        /// 24-hour or AM/PM clock face.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
        {
            _callBack = callBack;
            _hourOfDay = hourOfDay;
            _minute = minute;
        }

        internal void UpdateTime(int hourOfDay, int minute) => (_hourOfDay, _minute) = (hourOfDay, minute);

        /// <summary>The dialog's OK button.</summary>
        internal void Confirm()
        {
            _callBack?.Invoke(this, new TimeSetEventArgs(_hourOfDay, _minute));
            Dismiss();
        }

        public class TimeSetEventArgs : EventArgs
        {
            internal TimeSetEventArgs(int hourOfDay, int minute) => (HourOfDay, Minute) = (hourOfDay, minute);
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        internal PendingIntent(string description) => IntentSender = new IntentSender(description);
        public IntentSender IntentSender { get; }
    }
}
