// Stands in for the Java runtime types the Android code calls through the Xamarin.Android bindings
// (java.lang, java.lang.reflect, java.util, java.util.concurrent).
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Class Class => new Class(GetType());

        public static explicit operator bool(Object value) => (bool)((Boxed)value).Value;

        public void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing) { }

        internal sealed class Boxed : Object
        {
            public readonly object Value;
            public Boxed(object value) => Value = value;
        }
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    public interface ICharSequence
    {
    }

    internal sealed class String : Object, ICharSequence
    {
        readonly string _value;
        public String(string value) => _value = value;
        public override string ToString() => _value;
    }

    public sealed class Class : Object
    {
        readonly Type _type;
        internal Class(Type type) => _type = type;

        public string Name => _type.FullName;

        /// <summary>
        /// This looks only among the types in this assembly, by their .NET full name, and a miss
        /// throws a plain exception naming the class instead of ClassNotFoundException.
        /// </summary>
        public static Class ForName(string className)
        {
            var type = typeof(Class).Assembly.GetType(className)
                ?? throw new Exception("ClassNotFoundException: " + className);
            return new Class(type);
        }

        public Reflect.Method GetDeclaredMethod(string name, params Class[] parameterTypes)
        {
            // Methods match by name and parameter count only, unlike Java, which matches the exact
            // parameter types; among overloads with the same count, the first one found wins.
            var method = _type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterTypes.Length)
                ?? throw new Exception("NoSuchMethodException: " + _type.FullName + "." + name);
            return new Reflect.Method(method);
        }
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Method : Java.Lang.Object
    {
        readonly MethodInfo _method;
        internal Method(MethodInfo method) => _method = method;

        public bool Accessible { get; set; }

        public Java.Lang.Object Invoke(Java.Lang.Object receiver, params Java.Lang.Object[] args)
        {
            if (!_method.IsPublic && !Accessible)
                throw new Java.Lang.Exception("IllegalAccessException: " + _method.Name);
            var result = _method.Invoke(receiver, args.Cast<object>().ToArray());
            return result as Java.Lang.Object ?? (result == null ? null : new Java.Lang.Object.Boxed(result));
        }
    }
}

namespace Java.Util
{
    public sealed class TimeZone : Java.Lang.Object
    {
        internal readonly TimeZoneInfo Info;
        TimeZone(TimeZoneInfo info) => Info = info;

        public static TimeZone Default => new TimeZone(TimeZoneInfo.Local);
        public string ID => Info.Id;
        /// <summary>
        /// An unknown id throws here, where Java returns the GMT zone.
        /// </summary>
        public static TimeZone GetTimeZone(string id) => new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(id));
    }

    public sealed class Calendar : Java.Lang.Object
    {
        readonly TimeZone _zone;
        DateTime _wallClock;

        Calendar(TimeZone zone)
        {
            _zone = zone;
            _wallClock = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, zone.Info);
        }

        public static Calendar GetInstance(TimeZone zone) => new Calendar(zone);

        // Months run 0-11; the milliseconds already held are kept, as in Java.
        public void Set(int year, int month, int date, int hourOfDay, int minute, int second) =>
            _wallClock = new DateTime(year, 1, 1, hourOfDay, minute, second, _wallClock.Millisecond).AddMonths(month).AddDays(date - 1);

        public long TimeInMillis =>
            new DateTimeOffset(DateTime.SpecifyKind(_wallClock, DateTimeKind.Unspecified), _zone.Info.GetUtcOffset(_wallClock)).ToUnixTimeMilliseconds();
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor
    {
    }

    public interface IExecutorService : IExecutor
    {
    }

    public static class Executors
    {
        public static IExecutorService NewSingleThreadExecutor() => new SingleThreadExecutor();
    }

    /// <summary>Runs the commands given to it one after another on a worker thread.</summary>
    internal sealed class SingleThreadExecutor : Java.Lang.Object, IExecutorService
    {
        /// <summary>
        /// Commands run in order as chained pool tasks, not on one dedicated thread as in Java.
        /// </summary>
        Task _last = Task.CompletedTask;
        readonly object _gate = new object();

        internal void Execute(Action command)
        {
            // The phone counts the command as work in hand until it has run.
            Stubs.PhoneHost.Loop.BeginWork();
            lock (_gate) _last = _last.ContinueWith(_ => { try { command(); } finally { Stubs.PhoneHost.Loop.EndWork(); } }, TaskScheduler.Default);
        }
    }
}
