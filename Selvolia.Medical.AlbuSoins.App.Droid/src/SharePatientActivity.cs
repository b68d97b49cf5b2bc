/*
 * Patient list for sharing, with a search box and a check-all overflow action. OnCreate binds
 * CheckAllText to the menu item title and registers this activity as the MaterialSearchView text
 * listener. OnCreateOptionsMenu then creates the check-all item and a search icon tied to that
 * view. Every query change and submit is written to ViewModel.SearchString, and the back button
 * closes an open search before leaving the screen.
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
    public class SharePatientActivity : NotMainActivity<SharePatientActivity, SharePatientListViewModel>, MaterialSearchView.IOnQueryTextListener
    {
        private const int MENU_CHECK = 2;
        private const int MENU_SEARCH = 1;

        private IMenuItem mCheck;

        MaterialSearchView MaterialSearchView;

        public ProgressBar pbLoading;
        public LinearLayout vEmptyPlaceHolder;
        public LinearLayout vEmptySearchPlaceHolder;
        public AppCompatTextView vEmptyPlaceHolderMessage;
        public RecyclerView rvPatient;
        public FloatingActionButton fab;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            BuildBinding<string>(vm => vm.CheckAllText, text => { if (mCheck != null) mCheck.SetTitle(text); });

            // Looked up here, after base.OnCreate, rather than in FindActivityViews. It must be
            // assigned before OnCreateOptionsMenu runs, because that method passes the search item
            // to it.
            MaterialSearchView = FindViewById<MaterialSearchView> (Resource.Id.msv_search);
            MaterialSearchView.SetOnQueryTextListener(this);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            mCheck = menu.Add(0, MENU_CHECK, 2, ViewModel.CheckAllText);
            mCheck.SetShowAsActionFlags(ShowAsAction.Never);

            IMenuItem searchItem = menu.Add(0, MENU_SEARCH, 0, "Rechercher");
            searchItem.SetIcon (Resource.Drawable.ic_search);
            searchItem.SetShowAsActionFlags(ShowAsAction.Always);
            // Hands the search icon to the search view, which handles opening the search from it.
            MaterialSearchView.SetMenuItem (searchItem, this);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Check the selected menu item
            if (item.ItemId.Equals(MENU_CHECK))
            {
                ViewModel.CheckAllClick();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public bool OnQueryTextChange(string newText)
        {
            OnSearchTextChange(newText);
            // Returning false leaves the change open to the search view's default handling; the
            // view model already has the new text.
            return false;
        }

        public bool OnQueryTextSubmit(string query)
        {
            OnSearchTextChange(query);
            // Returning true marks the submit as handled by this listener.
            return true;
        }

        void OnSearchTextChange(string _text)
        {
            // Both listener methods end here, so the view model receives every intermediate
            // string, not just the submitted one.
            ViewModel.SearchString = _text;
        }
        public override void OnBackPressed()
        {
            // With the search open, back only closes the search bar and the activity stays; a
            // second press then runs the normal back handling.
            if (MaterialSearchView.IsSearchOpen)
            {
                MaterialSearchView.CloseSearch();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected override void FindActivityViews()
        {
            pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            vEmptySearchPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptySearchPlaceHolder);
            vEmptyPlaceHolderMessage = vEmptyPlaceHolder.FindViewById<AppCompatTextView>(Resource.Id.common_placeholder_tv);
            rvPatient = FindViewById<RecyclerView>(Resource.Id.rvPatient);
            fab = FindViewById<FloatingActionButton>(Resource.Id.fab);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_check_patient_list_share;

    }
}
