/*
 * Screen for entering a new soin, built like the constante screen: it shows the a_add_new_soin
 * layout and one save item in the action bar, and tapping that item calls SaveNewType(0) on the
 * view model.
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
    public class AddNewSoinActivity : BackingResultActivity<AddNewSoinActivity, AddNewSoinViewModel>
    {

        #region  Constants

        const int MENU_SAVE = 1;

        #endregion
        #region  Views

        public AppCompatEditText edtConstanteName;

        #endregion


        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            var itemSave = menu.Add(0, MENU_SAVE, 0, "Sauvegarder soin");
            itemSave.SetIcon(Resource.Drawable.ic_action_done);
            itemSave.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // SaveAction runs here and the base call still follows; the base only catches id 601,
            // so id 1 does not trigger a second save.
            if (item.ItemId.Equals(MENU_SAVE))
            {
                SaveAction();


            }

            return base.OnOptionsItemSelected(item);

        }

        protected override void FindActivityViews()
        {
            // The text field is looked up in the soin layout under the edtConstanteName id.
            edtConstanteName = (AppCompatEditText)FindViewById(Resource.Id.edtConstanteName);



        }

        protected override void SaveAction()
        {

            ViewModel.SaveNewType(0);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_add_new_soin;
    }
}
