// Stands in for LiveSharp: the dashboard and runtime interfaces, and a runtime that finds the
// app's dashboard, configures it and delivers a code update when the phone gets "reload".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LiveSharp.Runtime.Api;

namespace LiveSharp
{
    public delegate void CodeUpdateHandler(IReadOnlyList<IUpdatedMethod> updatedMethods);

    public interface ILiveSharpRuntime
    {
        void OnCodeUpdateReceived(CodeUpdateHandler updateHandler);
        void UseDefaultXamarinFormsHandler(string hotReloadMethodName = "Build");
    }

    public interface ILiveSharpDashboard
    {
        void Configure(ILiveSharpRuntime app);
        void Run(ILiveSharpRuntime app);
    }
}

namespace LiveSharp.Runtime.Api
{
    public interface IUpdatedMethod
    {
        MethodInfo Method { get; }
    }
}

namespace LiveSharp.Runtime
{
    public sealed class LiveSharpRuntime : ILiveSharpRuntime
    {
        static LiveSharpRuntime _current;

        readonly List<CodeUpdateHandler> _handlers = new List<CodeUpdateHandler>();
        string _hotReloadMethodName;

        /// <summary>
        /// A code update arrives. On the first one the dashboard in the loaded app assemblies is
        /// found, configured and run; then every registered handler gets the update.
        /// </summary>
        public static void Reload(IReadOnlyList<IUpdatedMethod> updatedMethods = null)
        {
            if (_current == null)
            {
                _current = new LiveSharpRuntime();
                var dashboardType = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                    .FirstOrDefault(t => typeof(ILiveSharpDashboard).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface);
                if (dashboardType != null)
                {
                    var dashboard = (ILiveSharpDashboard)Activator.CreateInstance(dashboardType, nonPublic: true);
                    dashboard.Configure(_current);
                    dashboard.Run(_current);
                }
            }
            _current.Deliver(updatedMethods ?? Array.Empty<IUpdatedMethod>());
        }

        /// <summary>Forgets the configured dashboard (a new app start on the phone).</summary>
        public static void Reset() => _current = null;

        void Deliver(IReadOnlyList<IUpdatedMethod> updatedMethods)
        {
            foreach (var handler in _handlers.ToArray())
                handler(updatedMethods);
            if (_hotReloadMethodName != null)
                RunDefaultHandler(updatedMethods);
        }

        /// <summary>Rebuilds the page shown when one of its type's methods was updated, by calling its hot-reload method.</summary>
        void RunDefaultHandler(IReadOnlyList<IUpdatedMethod> updatedMethods)
        {
            var page = (Xamarin.Forms.Application.Current?.MainPage as Xamarin.Forms.NavigationPage)?.CurrentPage ?? Xamarin.Forms.Application.Current?.MainPage;
            if (page == null || !updatedMethods.Any(m => m.Method?.DeclaringType?.IsAssignableFrom(page.GetType()) == true))
                return;
            page.GetType().GetMethod(_hotReloadMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(page, null);
        }

        public void OnCodeUpdateReceived(CodeUpdateHandler updateHandler) => _handlers.Add(updateHandler);

        public void UseDefaultXamarinFormsHandler(string hotReloadMethodName = "Build") => _hotReloadMethodName = hotReloadMethodName;
    }
}
