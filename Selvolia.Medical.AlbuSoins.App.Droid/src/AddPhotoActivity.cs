/*
 * Photo entry screen with an image, a description field and a tag field. A fixed French save label
 * with a done icon is always shown, and choosing it calls the view model's SavePhoto. The base
 * class reads BackMessageDetails for the phrase naming the item.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class AddPhotoActivity : ManageReturnActivity<AddPhotoActivity, AddPhotoViewModel>
    {
        private const int MENU_SAVE = 1;

        public AppCompatImageView ivwPhoto;
        public AppCompatEditText edtDescription;
        public AppCompatEditText edtTag;

        protected override string BackMessageDetails { get { return "cette photo"; } }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var saveItem = menu.Add(0, MENU_SAVE, 0, "Sauvegarder photo");
            saveItem.SetIcon(Resource.Drawable.ic_action_done);
            saveItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Not consumed here: after SavePhoto the base handler still runs and decides the
            // return value.
            if (item.ItemId.Equals(MENU_SAVE))
                ViewModel.SavePhoto();
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            ivwPhoto = FindViewById<AppCompatImageView>(Resource.Id.ivwPhoto);
            edtDescription = FindViewById<AppCompatEditText>(Resource.Id.edtDescription);
            edtTag = FindViewById<AppCompatEditText>(Resource.Id.edtTag);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_add_photo;
    }
}
