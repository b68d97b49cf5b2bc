/*
 * Read-only patient details screen. It shows the avatar and a RecyclerView of patient data. It
 * adds an edit action to the toolbar that calls EditPatient on the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.Views;
using I18NPortable;
using Android.Support.V7.Widget;
using IMenu = Android.Views.IMenu;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class SeePatientActivity : NotMainActivity<SeePatientActivity, SeePatientViewModel>
    {
        private const int MENU_EDIT = 1;

        public ImageView ivwSeePatientAvatar;
        public FrameLayout flSeePatientAvatar;
        public RecyclerView rvPatient;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The edit item is added only if ShowBtEdit is true when the menu is built. A later
            // change to ShowBtEdit does not add or remove it here.
            if (ViewModel.SeePatient.ShowBtEdit)
            {
                var item = menu.Add(0, MENU_EDIT, 0, "editPatient".Translate());
                item.SetIcon(Resource.Drawable.ic_action_image_edit);
                item.SetShowAsActionFlags(ShowAsAction.Always);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_EDIT))
            {
                // The selection still goes on to base.OnOptionsItemSelected after EditPatient.
                ViewModel.EditPatient();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_see_patient;

        protected override void FindActivityViews()
        {
            ivwSeePatientAvatar = FindViewById<ImageView>(Resource.Id.ivwSeePatientAvatar);
            flSeePatientAvatar = FindViewById<FrameLayout>(Resource.Id.flSeePatientAvatar);
            rvPatient = FindViewById<RecyclerView>(Resource.Id.rvPatient);
        }
    }
}
