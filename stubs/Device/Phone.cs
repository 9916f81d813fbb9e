// The stand-in phone: launches the app's MainLauncher activity on the Android stand-in, runs its
// main thread (Stubs.PhoneHost.Loop), prints its screen and takes the user's commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.OS;
using Stubs.Server;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs.Device
{
    public sealed class Phone : IDisposable
    {
        readonly List<string> _output = new List<string>();
        readonly string _ownDataDir;
        readonly string[] _serverSettings;
        readonly Display _screen = new Display();
        Android.App.Activity _activity;
        bool _quit;

        /// <summary>Also prints every line as it comes (the phone run from a console).</summary>
        internal Action<string> Echo { get; set; }

        public IReadOnlyList<string> Output { get { lock (_output) return _output.ToArray(); } }

        public StandInServer Server { get; }

        public IServiceProvider Services => Cyvirex.DependencyInjection.Startup.ServiceProvider;

        public Phone(string dataDir = null)
        {
            if (dataDir == null) dataDir = _ownDataDir = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            Environment.SetEnvironmentVariable("APP_DATA_DIR", dataDir);

            // A fresh phone: its own main thread, connected, media volume 8, no popups, biometric prompt or live-update runtime left over.
            PhoneHost.Output = Print;
            PhoneHost.Loop = new MainLoop();
            PhoneHost.NetworkOn = true;
            PhoneHost.MediaVolume = 8;
            AndroidX.Biometric.BiometricPrompt.Shown = null;
            Rg.Plugins.Popup.Services.PopupNavigation.Reset();
            LiveSharp.Runtime.LiveSharpRuntime.Reset();
            HttpWatch.Start();
            Plugin.LocalNotification.LocalNotificationCenter.Reset();

            // The stand-in server answers for whichever service no setting points elsewhere.
            _serverSettings = new[] { "AZURE_FUNCTIONS_URL", "CURRENCY_API_URL" }
                .Where(name => string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name))).ToArray();
            if (_serverSettings.Length > 0)
            {
                Server = StandInServer.Start();
                Server.Output = Print;
                foreach (var name in _serverSettings)
                    Environment.SetEnvironmentVariable(name, Server.BaseAddress.ToString());
            }
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (_, alert) => _screen.Alerts.Add(alert));
        }

        void Print(string line)
        {
            lock (_output) _output.Add(line);
            Echo?.Invoke(line);
        }

        /// <summary>As the launcher does: creates the MainLauncher activity and calls its OnCreate on the main thread.</summary>
        public string Launch()
        {
            var activityType = Assembly.Load("App.Droid").GetTypes()
                .Single(t => t.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
            return Run(() =>
            {
                // Only OnCreate is called here, with a null bundle as on a first launch. Android
                // would go on to call OnStart and OnResume, which this phone never does.
                _activity = (Android.App.Activity)Activator.CreateInstance(activityType);
                try
                {
                    activityType.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Bundle) }, null)
                        .Invoke(_activity, new object[] { null });
                }
                catch (TargetInvocationException e) { throw e.InnerException; }
            });
        }

        public string Screen()
        {
            var start = Output.Count;
            ShowScreen();
            return Since(start);
        }

        /// <summary>One command line as typed on the phone; returns what the phone printed for it.</summary>
        public string Do(string command)
        {
            command = (command ?? "").Trim();
            var verb = command.Split(' ')[0];
            var rest = command.Length > verb.Length ? command.Substring(verb.Length + 1) : "";
            switch (verb)
            {
                case "screen": return Screen();
                case "tap": return Run(() => _screen.Tap(Display.Unescape(rest)));
                case "type": return Run(() => { var (n, text) = Numbered(rest); _screen.Type(n, Display.Unescape(text)); });
                case "enter": return Run(() => _screen.Enter(Numbered(rest).n));
                case "pick": return Run(() => { var (n, value) = Numbered(rest); _screen.Pick(n, Display.Unescape(value)); });
                case "back": return Run(() => _screen.Back(_activity));
                case "network" when rest == "on" || rest == "off": return Run(() => PhoneHost.NetworkOn = rest == "on");
                case "volume" when int.TryParse(rest, out var volume) && volume >= 0 && volume <= 15: return Run(() => PhoneHost.MediaVolume = volume);
                case "finger" when rest == "match" || rest == "other": return Run(() => _screen.Finger(rest == "match"));
                case "reload": return Run(() => LiveSharp.Runtime.LiveSharpRuntime.Reload());
                case "quit": return Quit();
                default:
                    var start = Output.Count;
                    Print("phone: unknown command: " + command);
                    return Since(start);
            }
        }

        static (int n, string text) Numbered(string args)
        {
            var parts = args.Split(' ', 2);
            if (!int.TryParse(parts[0], out var n)) throw new PhoneException("input number expected: " + args);
            return (n, parts.Length > 1 ? parts[1] : "");
        }

        public void RunOnMain(Action action) => RunOnMain<object>(() => { action(); return null; });

        public T RunOnMain<T>(Func<T> func)
        {
            T result = default;
            PhoneHost.Loop.BeginInvoke(() => result = func());
            RunUntilIdle();
            return result;
        }

        /// <summary>Runs the action on the main thread, lets the app settle, then prints the screen.</summary>
        string Run(Action action)
        {
            var start = Output.Count;
            PhoneHost.Loop.BeginInvoke(() =>
            {
                try { action(); }
                catch (PhoneException e) { Print("phone: " + e.Message); }
            });
            RunUntilIdle();
            ShowScreen();
            return Since(start);
        }

        /// <summary>Runs the main thread until idle; an exception thrown there is crash-logged, as Android would, and the phone goes on.</summary>
        void RunUntilIdle()
        {
            while (true)
            {
                try
                {
                    PhoneHost.Loop.RunUntilIdle();
                    return;
                }
                catch (Exception e)
                {
                    // On Android an unhandled exception on the main thread ends the app. Here it
                    // is printed with at most eight stack lines and the loop is run again, so the
                    // phone keeps going.
                    Print("crash: " + e.GetType().FullName + ": " + e.Message);
                    foreach (var line in (e.StackTrace ?? "").Split('\n').Take(8))
                        Print("  " + line.Trim());
                }
            }
        }

        void ShowScreen()
        {
            RunOnMain(_screen.Realize);
            foreach (var line in RunOnMain(_screen.Render))
                Print(line);
        }

        string Quit()
        {
            var start = Output.Count;
            if (!_quit && Xamarin.Forms.Application.Current != null)
            {
                _quit = true;
                RunOnMain(() => Xamarin.Forms.Application.Current.SendSleep());
                Print("phone: app closed");
            }
            return Since(start);
        }

        string Since(int start) => string.Join("\n", Output.Skip(start));

        public void Dispose()
        {
            Quit();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            Server?.Dispose();
            foreach (var name in _serverSettings)
                Environment.SetEnvironmentVariable(name, null);
            if (_ownDataDir != null)
                try { Directory.Delete(_ownDataDir, recursive: true); } catch (IOException) { }
        }
    }

    /// <summary>A command the phone cannot carry out (no such element or input).</summary>
    sealed class PhoneException : Exception
    {
        public PhoneException(string message) : base(message) { }
    }

    /// <summary>Counts the app's HTTP requests as outside work, so the phone waits for their answers before it is idle.</summary>
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static readonly ConditionalWeakTable<object, MainLoop> Loops = new ConditionalWeakTable<object, MainLoop>();
        static int _started;

        internal static void Start()
        {
            if (Interlocked.Exchange(ref _started, 1) == 0) DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this);
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            var request = e.Value?.GetType().GetProperty("Request")?.GetValue(e.Value);
            if (request == null) return;
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
            {
                var loop = PhoneHost.Loop;
                Loops.AddOrUpdate(request, loop);
                loop.BeginWork();
            }
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop" && Loops.TryGetValue(request, out var loop))
            {
                Loops.Remove(request);
                loop.EndWork();
            }
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
