// Stand-in for the Unity engine: Application (quit, frame rate, splash flag, network reachability).
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static bool isShowingSplashScreen { get { return false; } }

        // The device's reachability when the host or a test sets it; null: the machine's network state.
        public static NetworkReachability? reachability;

        public static NetworkReachability internetReachability
        {
            get
            {
                if (reachability.HasValue) return reachability.Value;
                return NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        public static void Quit() { Engine.RequestQuit(); }
    }
}
