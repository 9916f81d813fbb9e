// Stand-in glue, not a package: what the package and Android stand-ins know of the phone they run
// on. The device (stubs/Device) sets these; the stand-ins read them and report through Report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Stubs
{
    public static class PhoneHost
    {
        /// <summary>Where the phone prints; each call is one line.</summary>
        public static Action<string> Output { get; set; } = Console.WriteLine;

        /// <summary>What a call did to the phone, printed as "device: …".</summary>
        public static void Report(string line) => Output("device: " + line);

        static bool _networkOn = true;
        public static bool NetworkOn
        {
            get => _networkOn;
            set { if (_networkOn == value) return; _networkOn = value; NetworkChanged?.Invoke(); }
        }
        public static event Action NetworkChanged;

        /// <summary>The phone's media volume, 0 to 15.</summary>
        public static int MediaVolume { get; set; } = 8;

        public static double ScreenWidth { get; set; } = 1080;
        public static double ScreenHeight { get; set; } = 2340;
        public static double Density { get; set; } = 2.75;

        public static string AppDataDirectory
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("APP_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Calctic");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static MainLoop Loop { get; set; } = new MainLoop();

        /// <summary>The installed app as the phone knows it (the launcher label, its version).</summary>
        public static string AppName { get; set; } = "Calctic";
        public static string AppVersion { get; set; } = "1.0";
        public static string AppBuild { get; set; } = "1";
    }

    /// <summary>
    /// The phone's main (UI) thread: a queue of work run by whichever thread calls Run*, which then
    /// counts as the main thread. Awaits made on it resume on it.
    /// </summary>
    public sealed class MainLoop : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback callback, object state)> _queue = new Queue<(SendOrPostCallback, object)>();
        readonly object _gate = new object();
        int _pending;

        public Thread Thread { get; private set; }
        public bool IsMainThread => Thread == System.Threading.Thread.CurrentThread;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_gate) { _queue.Enqueue((d, state)); Monitor.PulseAll(_gate); }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Post(s => { try { d(s); } finally { done.Set(); } }, state);
            done.Wait();
        }

        public void BeginInvoke(Action action) => Post(_ => action(), null);

        /// <summary>Work outside the loop (a request, a delay) that the loop should wait for before it is idle.</summary>
        public void BeginWork() => Interlocked.Increment(ref _pending);
        public void EndWork() { Interlocked.Decrement(ref _pending); lock (_gate) Monitor.PulseAll(_gate); }

        /// <summary>Makes the calling thread the main thread and runs queued work until none has come for quietMs.</summary>
        public void RunUntilIdle(int quietMs = 150, int timeoutMs = 20000)
        {
            Thread = System.Threading.Thread.CurrentThread;
            var caller = Current;
            SetSynchronizationContext(this);
            try { Run(quietMs, timeoutMs); }
            finally { SetSynchronizationContext(caller); }
        }

        void Run(int quietMs, int timeoutMs)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < end)
            {
                (SendOrPostCallback callback, object state) item;
                lock (_gate)
                {
                    if (_queue.Count == 0)
                    {
                        var wait = _pending > 0 ? 50 : quietMs;
                        if (!Monitor.Wait(_gate, wait) && _queue.Count == 0 && _pending <= 0) return;
                        if (_queue.Count == 0) continue;
                    }
                    item = _queue.Dequeue();
                }
                item.callback(item.state);
            }
        }
    }
}
