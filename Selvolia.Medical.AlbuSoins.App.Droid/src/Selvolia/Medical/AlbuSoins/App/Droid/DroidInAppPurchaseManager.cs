/*
 * Buys and checks the network version through the Xamarin.InAppBilling library. Connect keeps one
 * billing connection tied to the activity in front and rebuilds it when another activity has come
 * forward. A purchase's result reaches the same connection through HandleActivityResult, and its
 * OnProductPurchased event then turns the network version on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Xamarin.InAppBilling;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// The network version through Google Play billing, from the screen in front.
    /// </summary>
    public class DroidInAppPurchaseManager : InAppManager
    {
        private InAppBillingServiceConnection connection;
        private Activity connectedActivity;

        private InAppBillingHandler Connect()
        {
            Activity activity = Factory.Singleton.Navigator.GetCurrentView<Activity>();
            // Rebuilt when there is none yet or the activity in front has changed, since each
            // connection is made for the activity given to it. The previous connection is
            // disconnected first.
            if (connection == null || connectedActivity != activity)
            {
                connection?.Disconnect();
                connectedActivity = activity;
                connection = new InAppBillingServiceConnection(activity, null);
                connection.Connect();
                // Subscribed only on a new connection, so each connection carries the handler
                // once.
                connection.BillingHandler.OnProductPurchased += OnProductPurchased;
            }
            return connection.BillingHandler;
        }

        /// <summary>
        /// Opens the store's purchase screen; its answer comes back through HandleActivityResult.
        /// </summary>
        public override async Task PurchaseNetworkVersion()
        {
            InAppBillingHandler billing = Connect();
            IList<Product> products = await billing.QueryInventoryAsync(new List<string> { NetworkVersionProductId }, ItemType.Product);
            // The query asks only for NetworkVersionProductId, so the first product returned is
            // the one bought.
            billing.BuyProduct(products.First());
        }

        public override Task CheckNetworkVersion()
        {
            // On when any owned product has the network version's id, off otherwise.
            SetNetworkVersion(Connect().GetPurchases(ItemType.Product).Any(p => p.ProductId == NetworkVersionProductId));
            return Task.CompletedTask;
        }

        /// <summary>
        /// The screen that started the purchase hands the store's answer here.
        /// </summary>
        public void HandleActivityResult(int _requestCode, Result _resultCode, Intent _data)
        {
            // Does nothing when no connection has been made yet.
            connection?.BillingHandler?.HandleActivityResult(_requestCode, _resultCode, _data);
        }

        private void OnProductPurchased(int _response, Purchase _purchase, string _purchaseData, string _purchaseSignature)
        {
            if (_purchase.ProductId == NetworkVersionProductId)
            {
                SetNetworkVersion(true);
            }
        }
    }
}
