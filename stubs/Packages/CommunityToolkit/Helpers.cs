// Stands in for Xamarin.CommunityToolkit.Helpers: XCT.Init, the localization manager bound to by
// "[key]" paths, and the weak event managers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init() { }
    }

    public class LocalizationResourceManager : INotifyPropertyChanged
    {
        static readonly Lazy<LocalizationResourceManager> current = new Lazy<LocalizationResourceManager>(() => new LocalizationResourceManager());
        public static LocalizationResourceManager Current => current.Value;

        ResourceManager _resourceManager;
        CultureInfo _currentCulture = CultureInfo.CurrentUICulture;

        public event PropertyChangedEventHandler PropertyChanged;

        public void Init(ResourceManager resource) => _resourceManager = resource;

        public string this[string text]
            => (_resourceManager ?? throw new InvalidOperationException("Call LocalizationResourceManager.Current.Init first"))
                .GetString(text, CurrentCulture) ?? throw new NullReferenceException($"{nameof(text)}: {text} not found");

        public CultureInfo CurrentCulture
        {
            get => _currentCulture;
            set
            {
                _currentCulture = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
            }
        }
    }

    /// <summary>Handlers keyed by event name, held by weak reference to their target.</summary>
    public class DelegateWeakEventManager
    {
        readonly Dictionary<string, List<(WeakReference target, MethodInfo method)>> _handlers = new Dictionary<string, List<(WeakReference, MethodInfo)>>();

        /// <summary>
        /// The toolkit's weak event manager throws ArgumentNullException when eventName is null or
        /// white space; this stub stores handlers under any name, the empty string included.
        /// </summary>
        public void AddEventHandler(Delegate handler, [CallerMemberName] string eventName = "")
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            if (!_handlers.TryGetValue(eventName, out var list)) _handlers[eventName] = list = new List<(WeakReference, MethodInfo)>();
            list.Add((handler.Target == null ? null : new WeakReference(handler.Target), handler.Method));
        }

        /// <summary>
        /// A null handler makes this return without doing anything, where the toolkit's manager
        /// throws ArgumentNullException.
        /// </summary>
        public void RemoveEventHandler(Delegate handler, [CallerMemberName] string eventName = "")
        {
            if (handler == null || !_handlers.TryGetValue(eventName, out var list)) return;
            var index = list.FindIndex(h => h.method == handler.Method && (h.target?.Target) == handler.Target);
            if (index >= 0) list.RemoveAt(index);
        }

        public void RaiseEvent(object sender, object eventArgs, string eventName)
        {
            if (!_handlers.TryGetValue(eventName, out var list)) return;
            foreach (var (target, method) in list.ToArray())
            {
                if (target == null) Invoke(method, null, sender, eventArgs);
                else if (target.Target is object alive) Invoke(method, alive, sender, eventArgs);
                else list.Remove((target, method));
            }
        }

        static void Invoke(MethodInfo method, object target, object sender, object eventArgs)
        {
            try { method.Invoke(target, new[] { sender, eventArgs }); }
            catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class WeakEventManager<TEventArgs>
    {
        readonly DelegateWeakEventManager _manager = new DelegateWeakEventManager();

        public void AddEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "") => _manager.AddEventHandler(handler, eventName);
        public void RemoveEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "") => _manager.RemoveEventHandler(handler, eventName);
        public void RaiseEvent(object sender, TEventArgs eventArgs, string eventName) => _manager.RaiseEvent(sender, eventArgs, eventName);
    }
}

namespace Xamarin.CommunityToolkit.UI.Views { class UIViewsNamespace { } }
namespace Xamarin.CommunityToolkit.UI.Views.Options { class UIViewsOptionsNamespace { } }
namespace Xamarin.CommunityToolkit.Converters { class ConvertersNamespace { } }
