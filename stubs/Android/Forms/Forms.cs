// Stands in for the Android start-up of Xamarin.Forms (Xamarin.Forms.Platform.Android's Forms.Init
// and [ExportRenderer]): the platform services Xamarin.Forms runs on, backed by the stand-in phone
// (Stubs.PhoneHost), and the registration of the renderers the app exports.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Stubs;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        /// <summary>
        /// The bundle is ignored and the idiom and flow direction are fixed to phone and
        /// left-to-right; Xamarin.Forms on Android derives both from the device's configuration.
        /// </summary>
        public static void Init(global::Android.Content.Context activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        sealed class AndroidPlatformServices : IPlatformServices
        {
            static readonly HttpClient Http = new HttpClient();

            public bool IsInvokeRequired => !PhoneHost.Loop.IsMainThread;

            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Always light, whereas Xamarin.Forms on Android follows the system's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => PhoneHost.Loop.BeginInvoke(action);

            public Ticker CreateTicker() => new LoopTicker();

            public System.Reflection.Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) =>
                string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

            // Android's sizes in sp.
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10,
                NamedSize.Small => 14,
                NamedSize.Medium => 17,
                NamedSize.Large => 22,
                NamedSize.Body => 16,
                NamedSize.Caption => 12,
                NamedSize.Header => 96,
                NamedSize.Subtitle => 16,
                NamedSize.Title => 24,
                _ => 14,
            };

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                var response = await Http.GetAsync(uri, cancellationToken);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync(cancellationToken) : null;
            }

            /// <summary>
            /// Throws, where Xamarin.Forms on Android hands back the app's isolated storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("No isolated storage on the stand-in phone.");

            /// <summary>
            /// Only reported; no activity is started, unlike Xamarin.Forms on Android.
            /// </summary>
            public void OpenUriAction(Uri uri) => PhoneHost.Report($"start activity: Intent {{ act=android.intent.action.VIEW dat={uri} }}");

            /// <summary>Calls back on the main thread every interval while the callback returns true.</summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                var loop = PhoneHost.Loop;
                Timer timer = null;
                timer = new Timer(_ => loop.BeginInvoke(() =>
                {
                    if (!callback()) timer.Dispose();
                }), null, interval, interval);
            }

            public void QuitApplication() => PhoneHost.Report("app quit");

            /// <summary>
            /// The size a native control would ask for: text takes half its font size a character and
            /// 1.2 times it a line, wrapping at the width given; inputs are a touch target high.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                (string text, double fontSize) = view switch
                {
                    Label l => (l.FormattedText?.ToString() ?? l.Text, l.FontSize),
                    Button b => (b.Text, b.FontSize),
                    RadioButton r => (r.Content as string, r.FontSize),
                    _ => (null, 14),
                };
                // An estimate, not a measurement: Xamarin.Forms on Android measures the native
                // view. For example, "Hello" at 14 with an infinite width gives 5 × 14 × 0.5 = 35
                // wide and 14 × 1.2 = 16.8 high, and a button adds 32 to the width and 16 to the
                // height.
                if (view is InputView || view is Picker || view is DatePicker || view is TimePicker)
                    return new SizeRequest(new Size(double.IsInfinity(widthConstraint) ? 200 : widthConstraint, 48));
                if (view is Switch) return new SizeRequest(new Size(52, 32));
                if (view is CheckBox || view is ActivityIndicator) return new SizeRequest(new Size(32, 32));
                if (text == null) return new SizeRequest(new Size(0, 0));

                var lines = text.Split('\n');
                var width = lines.Max(line => line.Length) * fontSize * 0.5;
                var lineCount = lines.Length;
                if (width > widthConstraint)
                {
                    lineCount = lines.Sum(line => Math.Max(1, (int)Math.Ceiling(line.Length * fontSize * 0.5 / widthConstraint)));
                    width = widthConstraint;
                }
                var extra = view is Button || view is RadioButton ? 32 : 0;
                return new SizeRequest(new Size(width + extra, lineCount * fontSize * 1.2 + extra / 2));
            }
        }

        sealed class AndroidDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(PhoneHost.ScreenWidth, PhoneHost.ScreenHeight);
            public override Size ScaledScreenSize => new Size(PhoneHost.ScreenWidth / PhoneHost.Density, PhoneHost.ScreenHeight / PhoneHost.Density);
            public override double ScalingFactor => PhoneHost.Density;
        }

        /// <summary>Animation frames, every 16 ms on the main thread while animations run.</summary>
        sealed class LoopTicker : Ticker
        {
            Timer _timer;

            protected override void EnableTimer() =>
                _timer = new Timer(_ => PhoneHost.Loop.BeginInvoke(() => SendSignals(-1)), null, 16, 16);

            protected override void DisableTimer()
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        /// <summary>The platform's styles that Device.Styles names.</summary>
        sealed class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                var resources = new ResourceDictionary();
                foreach (var (key, size) in new[] { (Device.Styles.TitleStyleKey, 24.0), (Device.Styles.SubtitleStyleKey, 16.0),
                    (Device.Styles.BodyStyleKey, 16.0), (Device.Styles.CaptionStyleKey, 12.0),
                    (Device.Styles.ListItemTextStyleKey, 16.0), (Device.Styles.ListItemDetailTextStyleKey, 14.0) })
                    resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
                return resources;
            }
        }
    }
}
