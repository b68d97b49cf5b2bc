/*
 * Shows a QR code image with two send buttons and a send-to-doctor container, and offers one
 * toolbar action that asks the view model to share the code. The buttons are only looked up here;
 * nothing in this class attaches handlers to them.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class DisplayQRCodeActivity : NotMainActivity<DisplayQRCodeActivity, DisplayQRCodeViewModel>
    {
        private const int MENU_SHARE = 1;

        public AppCompatImageView ivwQRCodeImage;
        public FrameLayout btSendToDoc;
        public FrameLayout btSendToNurse;
        public LinearLayout llSendToDoc;

        protected override int LayoutRessourceId { get { return Resource.Layout.a_display_qrcode; } }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title comes from the "save" translation key while the icon is the share icon.
            // MENU_SHARE is the id that OnOptionsItemSelected checks.
            var item = menu.Add(0, MENU_SHARE, 0, "save".Translate());
            item.SetIcon(Resource.Drawable.ic_action_social_share);
            item.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Sharing consumes the event by returning true; any other item falls through to the
            // base.
            if (item.ItemId.Equals(MENU_SHARE))
            {
                ViewModel.ShareQRCode();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            ivwQRCodeImage = FindViewById<AppCompatImageView>(Resource.Id.ivwQRCodeImage);
            btSendToDoc = FindViewById<FrameLayout>(Resource.Id.btSendToDoc);
            btSendToNurse = FindViewById<FrameLayout>(Resource.Id.btSendToNurse);
            llSendToDoc = FindViewById<LinearLayout>(Resource.Id.llSendToDoc);
        }
    }
}
