// Stand-in for Android.Net's ConnectivityManager: it reports a network when this machine has one up
// (an interface other than loopback that is up), ANDROID_NETWORK=off or on sets it for a try or a test.
using System.Linq;
using System.Net.NetworkInformation;

namespace Android.Net
{
    public enum NetCapability { Internet = 12 }

    public class Network { }

    public class NetworkCapabilities
    {
        public bool HasCapability(NetCapability capability) => capability == NetCapability.Internet;
    }

    public class NetworkInfo
    {
        public bool IsConnected => true;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        internal static bool MachineIsOnline() =>
            System.Environment.GetEnvironmentVariable("ANDROID_NETWORK") is string setting && setting is "on" or "off"
            ? setting == "on"
            : NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);

        public Network ActiveNetwork => MachineIsOnline() ? new Network() : null;

        public NetworkInfo ActiveNetworkInfo => MachineIsOnline() ? new NetworkInfo() : null;

        public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null ? null : new NetworkCapabilities();
    }
}
