// Stands in for Xamarin.Essentials.Interfaces: the injectable interfaces the app takes and their
// *Implementation classes, forwarding to the Xamarin.Essentials stand-in.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials.Interfaces
{
    /// <summary>
    /// These interfaces carry only the members shown; in Xamarin.Essentials.Interfaces each mirrors
    /// its static class in full, and IFilePicker and IPreferences there are not empty.
    /// </summary>
    public interface IAppInfo { string Name { get; } }
    public interface IConnectivity
    {
        NetworkAccess NetworkAccess { get; }
        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
    public interface IDeviceDisplay { event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged; }
    public interface IFilePicker { }
    public interface IMainThread { void BeginInvokeOnMainThread(Action action); }
    public interface IPreferences { }
    public interface IShare { Task RequestAsync(ShareTextRequest request); }
    public interface IVersionTracking
    {
        void Track();
        bool IsFirstLaunchForCurrentVersion { get; }
    }
}

namespace Xamarin.Essentials.Implementation
{
    using Xamarin.Essentials.Interfaces;

    public class AppInfoImplementation : IAppInfo { public string Name => AppInfo.Name; }

    public class ConnectivityImplementation : IConnectivity
    {
        public NetworkAccess NetworkAccess => Connectivity.NetworkAccess;
        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add => Connectivity.ConnectivityChanged += value;
            remove => Connectivity.ConnectivityChanged -= value;
        }
    }

    public class DeviceDisplayImplementation : IDeviceDisplay
    {
        public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged
        {
            add => DeviceDisplay.MainDisplayInfoChanged += value;
            remove => DeviceDisplay.MainDisplayInfoChanged -= value;
        }
    }

    public class FilePickerImplementation : IFilePicker { }

    public class MainThreadImplementation : IMainThread
    {
        public void BeginInvokeOnMainThread(Action action) => MainThread.BeginInvokeOnMainThread(action);
    }

    public class PreferencesImplementation : IPreferences { }

    public class ShareImplementation : IShare
    {
        public Task RequestAsync(ShareTextRequest request) => Share.RequestAsync(request);
    }

    public class VersionTrackingImplementation : IVersionTracking
    {
        public void Track() => VersionTracking.Track();
        public bool IsFirstLaunchForCurrentVersion => VersionTracking.IsFirstLaunchForCurrentVersion;
    }
}

