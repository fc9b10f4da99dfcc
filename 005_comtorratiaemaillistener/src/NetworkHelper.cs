using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace com.torratia.emaillistener
{
    /// <summary>
    /// Static helpers only; both methods return nothing and leave their argument unchanged, so
    /// callers get no result back through them.
    /// </summary>
    public class NetworkHelper
    {
        /// <summary>
        /// Tests the network.
        /// </summary>
        /// <param name="testNetworkEventArgs">The test network event arguments.</param>
        public static void TestNetwork(TestNetworkEventArgs testNetworkEventArgs)
        { }

        /// <summary>
        /// Searches the email settings.
        /// </summary>
        /// <param name="searchEmailSettingsEventArgs">The search email settings event arguments.</param>
        public static void SearchEmailSettings(EmailSettingsEventArgs searchEmailSettingsEventArgs)
        { }
    }
}
