/*
 * Shows a patient list with one overflow-menu action whose title follows the view model's
 * CheckAllText. OnCreate sets up the title binding, OnCreateOptionsMenu creates the item from the
 * current text, and selecting the item calls ViewModel.CheckAllClick. FindActivityViews looks up
 * the loading, list, empty-state and floating button views and exposes them as public fields.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Support.Design.Widget;
using Android.Views;
using Com.Miguelcatalan.Materialsearchview;

using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class ImportSharePatientActivity : NotMainActivity<ImportSharePatientActivity, ImportSharePatientListViewModel>
    {
        private const int MENU_CHECK = 2;

        private IMenuItem mCheck;

        public ProgressBar pbLoading;
        public LinearLayout vEmptyPlaceHolder;
        public LinearLayout vEmptySearchPlaceHolder;
        public AppCompatTextView vEmptyPlaceHolderMessage;
        public RecyclerView rvPatient;
        public FloatingActionButton fab;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The binding can fire before OnCreateOptionsMenu has created mCheck, so the null
            // check skips those early updates. OnCreateOptionsMenu reads CheckAllText itself, so
            // the item still starts with the current value.
            BuildBinding<string>(vm => vm.CheckAllText, text => { if (mCheck != null) mCheck.SetTitle(text); });
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            mCheck = menu.Add(0, MENU_CHECK, 2, ViewModel.CheckAllText);
            mCheck.SetShowAsActionFlags(ShowAsAction.Never);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Check the selected menu item
            if (item.ItemId.Equals(MENU_CHECK))
            {
                ViewModel.CheckAllClick();
                // Returning true marks the item as handled, so the base class does not process it
                // too.
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            vEmptySearchPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptySearchPlaceHolder);
            // This view is searched inside vEmptyPlaceHolder rather than the whole activity, so
            // that placeholder must be found first and must exist in the layout.
            vEmptyPlaceHolderMessage = vEmptyPlaceHolder.FindViewById<AppCompatTextView>(Resource.Id.common_placeholder_tv);
            rvPatient = FindViewById<RecyclerView>(Resource.Id.rvPatient);
            fab = FindViewById<FloatingActionButton>(Resource.Id.fab);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_check_patient_list_import_share;

    }
}
