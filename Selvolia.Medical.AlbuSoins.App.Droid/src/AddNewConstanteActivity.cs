/*
 * Screen for entering a new constante: it shows the a_add_new_constante layout and puts one save
 * item in the action bar, and tapping that item asks the view model to save through
 * SaveNewType(0).
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using App.Core.ViewModels;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class AddNewConstanteActivity : BackingResultActivity<AddNewConstanteActivity, AddNewConstanteViewModel>
    {
        #region  Constants

        const int MENU_SAVE = 1;

        #endregion
        #region  Views

        public AppCompatEditText edtConstanteName;

        #endregion

        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            // The item gets id MENU_SAVE (1), which OnOptionsItemSelected matches; it shows as an
            // icon when the bar has room and otherwise moves to the overflow menu.
            var itemSave = menu.Add(0, MENU_SAVE, 0, "Sauvegarder constante");
            itemSave.SetIcon(Resource.Drawable.ic_action_done);
            itemSave.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Id 1 differs from the 601 checked in BackingResultActivity, so the save runs here
            // once and the item still passes on to the base handlers afterwards.
            if (item.ItemId.Equals(MENU_SAVE))
            {
                SaveAction();


            }

            return base.OnOptionsItemSelected(item);

        }

        protected override int LayoutRessourceId => Resource.Layout.a_add_new_constante;

        protected override void FindActivityViews()
        {
            edtConstanteName = (AppCompatEditText)FindViewById(Resource.Id.edtConstanteName);

           

        }

        protected override void SaveAction()
        {

            ViewModel.SaveNewType(0);
        }


    }
}
