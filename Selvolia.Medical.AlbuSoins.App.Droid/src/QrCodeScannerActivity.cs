/*
 * Portrait-only QR code scanner screen built on the shared scanner base activity. It hosts the
 * scanner fragment in the qrCodeScannerFragment container and inflates an overlay view for it. It
 * also adds a toolbar flash button that toggles the torch and keeps the button's icon in step with
 * it.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Core.Droid;
using Android.Support.V7.Widget;
using IMenu = Android.Views.IMenu;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class QrCodeScannerActivity : QRCodeScannerBaseActivity<QrCodeScannerActivity, QRCodeScannerViewModel, Factory, eViewKind, DatabaseManager, LogManager, System.Guid>
    {
        const int MENU_FLASHLIGHT = 1;

        public AppCompatTextView tvScanQrCodeExplanation;
        private IMenuItem FlashMenuItem { get; set; }
        /// <summary>
        /// Tracked here rather than read back from the scanner. It starts false to match the
        /// flash-off icon set when the menu is created.
        /// </summary>
        private bool FlashEnabled { get; set; }

        protected override int LayoutRessourceId => Resource.Layout.a_qrcode_scanner;
        public override bool IsRoot => false;
        protected override int ToolbarId => Resource.Id.toolbar;
        protected override int SyncProgressBarId => Resource.Id.pbSyncLoader;

        protected override Factory Factory => Factory.Singleton;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            FlashMenuItem = menu.Add(0, MENU_FLASHLIGHT, 0, "Flash");
            FlashMenuItem.SetIcon(Resource.Drawable.ic_action_image_flash_off);
            FlashMenuItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            // The torch is toggled and FlashEnabled flipped together, so each tap swaps the icon.
            // Returning true means base.OnOptionsItemSelected is not called for this item.
            if (item.ItemId == MENU_FLASHLIGHT)
            {
                ScannerFragment.ToggleTorch();
                FlashEnabled = !FlashEnabled;
                FlashMenuItem.SetIcon(FlashEnabled ? Resource.Drawable.ic_action_image_flash_on : Resource.Drawable.ic_action_image_flash_off);

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            tvScanQrCodeExplanation = FindViewById<AppCompatTextView>(Resource.Id.tvScanQrCodeExplanation);
        }

        protected override int GetFragmentContainerId()
        {
            return Resource.Id.qrCodeScannerFragment;
        }

        protected override View GetOverlay()
        {
            // The container is passed as parent only so the overlay gets matching layout
            // parameters. With attachToRoot false the overlay is not added to that container.
            return LayoutInflater.Inflate(Resource.Layout.f_qrcode_overlay, FindViewById<FrameLayout>(GetFragmentContainerId()), false);
        }
    }
}
