using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The paid network version: the offer popup, and the store's purchase and check, which the
    /// platform's subclass does.
    /// </summary>
    public abstract class InAppManager
    {
        public const string NetworkVersionProductId = "network_version";

        /// <summary>
        /// Offers the network version, with the feature's message when given.
        /// </summary>
        public void ShowAlbuSoinsReseauPopup(string _msg = null)
        {
            Factory.Singleton.UIHelper.ShowDialog(GlobalConsts.SoftwareName,
                _msg ?? "Cette fonctionnalité fait partie de la version réseau.",
                "Découvrir", () => Factory.Singleton.Navigator.StartView(eViewKind.NetworkVersion),
                "Plus tard");
        }

        /// <summary>
        /// True with the network version; otherwise shows the offer and returns false.
        /// </summary>
        public bool ShowAlbuSoinsReseauPopupIfNeeded()
        {
            if (SettingsHelper.HasNetworkVersion)
            {
                return true;
            }
            ShowAlbuSoinsReseauPopup();
            return false;
        }

        /// <summary>
        /// Starts buying the network version in the store; the answer goes to SetNetworkVersion.
        /// </summary>
        public abstract Task PurchaseNetworkVersion();

        /// <summary>
        /// Asks the store whether the network version is owned; the answer goes to SetNetworkVersion.
        /// </summary>
        public abstract Task CheckNetworkVersion();

        protected void SetNetworkVersion(bool _owned)
        {
            SettingsHelper.HasNetworkVersion = _owned;
        }
    }
}
