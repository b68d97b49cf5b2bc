/*
 * Wound follow-up entry screen that lists its fields in one RecyclerView. A save action is added
 * only when the view model is not in read mode, and once chosen it is fully handled here. In
 * sequence mode its text comes from the view model without an icon; otherwise it is the translated
 * "save" label with a done icon. The class also exposes string key constants for result data.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using I18NPortable;
using Selvolia.Medical.Object.Data;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class AddSuiviPlaiesActivity: ManageReturnActivity<AddSuiviPlaiesActivity, AddSuiviPlaiesViewModel>
    {
        private const int MENU_SAVE = 1;

        /// <summary>
        /// Public keys exposed by this class; none of them are read within it.
        /// </summary>
        public const string RESULT_ENUM_VALUE = "result_enum_value";
        public const string RESULT_ENUM_DETAILS = "result_enum_details";
        public const string RESULT_EXUDATE_VALUE = "result_exudate_value";
        public const string RESULT_EXUDATE_DETAILS = "result_exudate_details";
        public const string RESULT_EXUDATE_SMELLING = "result_exudate_smelling";
        public const string RESULT_EXUDATE_BLEEDING = "result_exudate_bleeding";

        public RecyclerView rvSuiviPlaies;

        protected override int LayoutRessourceId { get { return Resource.Layout.a_add_suivi_plaies; } }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // In read mode the menu gets no save item, so MENU_SAVE can never be selected.
            if (!ViewModel.ReadMode)
            {
                // Save
                var saveItem = menu.Add(0, MENU_SAVE, 0, ViewModel.ModeSequence ? ViewModel.GetRightBarButtonText() : "save".Translate());
                if (!ViewModel.ModeSequence)
                    saveItem.SetIcon(Resource.Drawable.ic_action_done);
                // Always, unlike the IfRoom used by the other screens, keeps save in the toolbar
                // instead of letting it move to the overflow menu.
                saveItem.SetShowAsActionFlags(ShowAsAction.Always);
            }

            // Default
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returning true consumes the event, so the base handler does not run after a save.
            if (item.ItemId == MENU_SAVE)
            {
                ViewModel.Save();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            rvSuiviPlaies = FindViewById<RecyclerView>(Resource.Id.rvSuiviPlaies);
        }
        
        protected override string BackMessageDetails { get { return "ce suivi de plaie"; } }
    }
}
