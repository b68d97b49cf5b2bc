/*
 * Screen with one button for trying the network version; its only logic forwards activity results
 * to the in-app purchase manager.
 */
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.Views;
using Android.Widget;
using Selvolia.Medical.AlbuSoins.Objects;
using Selvolia.Medical.AlbuSoins.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class NetworkVersionActivity : NotMainActivity<NetworkVersionActivity, NetworkVersionViewModel>
    {
        public FrameLayout btTryNetworkVersion;
       
        protected override int LayoutRessourceId { get { return Resource.Layout.a_network_version; } }
        
        protected override void FindActivityViews()
        {
            btTryNetworkVersion = FindViewById<FrameLayout>(Resource.Id.btTryNetworkVersion);
        }
        /// <summary>
        /// Each result is passed to the purchase manager with its request code, and
        /// base.OnActivityResult is not called. The cast throws InvalidCastException if
        /// Factory.Singleton.InAppManager is not a DroidInAppPurchaseManager.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            ((DroidInAppPurchaseManager)Factory.Singleton.InAppManager).HandleActivityResult(requestCode, resultCode, data);
        }
    }
}
