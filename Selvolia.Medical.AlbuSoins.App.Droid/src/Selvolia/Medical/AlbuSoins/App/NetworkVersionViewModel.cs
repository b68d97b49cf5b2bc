using System.Windows.Input;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The offer of the paid network version: trying it starts the purchase in the store.
    /// </summary>
    public class NetworkVersionViewModel : ViewModel
    {
        public override string ScreenTitle
        {
            get
            {
                return "Version réseau";
            }
        }

        [CommandBinding(UIComponentName = "btTryNetworkVersion")]
        public ICommand TryNetworkVersionCommand
        {
            get
            {
                return BuildCommand(() => Factory.InAppManager.PurchaseNetworkVersion());
            }
        }
    }
}
