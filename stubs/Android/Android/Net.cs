// Stands in for Android.Net of the Xamarin.Android bindings: uris and the connectivity manager,
// which reports the phone's network (Stubs.PhoneHost.NetworkOn).
using Stubs;

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        readonly string _value;
        internal Uri(string value) => _value = value;
        public override string ToString() => _value;
    }

    public enum TransportType
    {
        Cellular = 0,
        Wifi = 1,
        Ethernet = 3,
    }

    public sealed class Network : Java.Lang.Object
    {
    }

    public sealed class NetworkCapabilities : Java.Lang.Object
    {
        // The phone's network is its Wi-Fi.
        public bool HasTransport(TransportType transportType) => transportType == TransportType.Wifi;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public Network ActiveNetwork => PhoneHost.NetworkOn ? new Network() : null;

        public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null ? null : new NetworkCapabilities();

        // Hidden (non-SDK) method, reachable only by reflection; the phone has mobile data off.
        bool getMobileDataEnabled() => false;
    }
}
