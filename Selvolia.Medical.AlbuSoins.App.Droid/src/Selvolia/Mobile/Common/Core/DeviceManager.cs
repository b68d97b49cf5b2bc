using System.Net.NetworkInformation;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// The device's services: the network connection and the app's links.
    /// </summary>
    public abstract class DeviceManager
    {
        /// <summary>
        /// Whether the device has a network connection up.
        /// </summary>
        public virtual bool CheckConnectionAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Opens what a link to the app points at; the app gives links their meaning.
        /// </summary>
        public abstract void HandleDeepLinking(string _uri, bool _navigate);
    }
}
