/*
 * Lists patients that can be imported, with a search bar, a check-all item in the overflow menu
 * and a floating button that imports the selection. Search text goes to ViewModel.SearchString on
 * each change and on submit, the title of the check-all item follows ViewModel.CheckAllText
 * through a binding, and both the fab and the save path end in ImportPatients. The menu uses
 * MaterialSearchView, so OnCreate must have found it before the options menu is built.
 */
using System.Reactive.Subjects;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Widget;
using App.Core.ViewModels;
using Com.Miguelcatalan.Materialsearchview;
using ReactiveUI;
using Selvolia.Mobile.Common.Core.Droid;
using I18NPortable;
using System;
using System.Linq.Expressions;
using Android.Content.PM;
using Android.Views;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ImportPatientActivity : BackingResultActivity<ImportPatientActivity, ImportPatientListViewModel>, MaterialSearchView.IOnQueryTextListener
    {
        #region Constants

        const int MENU_CHECK = 2;
        const int MENU_SEARCH = 1;
        #endregion

        #region Members

        /// <summary>
        /// Null until OnCreateOptionsMenu runs; the binding in OnCreate uses ?. so updates before
        /// that are skipped, and the item takes CheckAllText directly when it is created.
        /// </summary>
        private IMenuItem mCheck;


        #endregion


        #region Views

        MaterialSearchView MaterialSearchView;
        public ProgressBar pbLoading;

        public LinearLayout vEmptyPlaceHolder;

        public LinearLayout vEmptySearchPlaceHolder;

        public AppCompatTextView vEmptyPlaceHolderMessage;

        public RecyclerView rvPatient;

        public FloatingActionButton fab;


        #endregion



        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.BuildBinding(vm => vm.CheckAllText, (string text) => { mCheck?.SetTitle(text); });
            // The floating button imports the selected patients.
            FindViewById(Resource.Id.fab).Click += (sender, e) => SaveAction();
            MaterialSearchView = FindViewById<MaterialSearchView>(Resource.Id.msv_search);
            MaterialSearchView.SetOnQueryTextListener(this);
        }

        protected override void SaveAction()
        {
            this.ViewModel.ImportPatients();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Check-all stays in the overflow menu with order 2, while search is always shown as
            // an icon; SetMenuItem lets the search view open from that icon.
            mCheck = menu.Add(0, MENU_CHECK, 2, ViewModel.CheckAllText);
            mCheck.SetShowAsActionFlags(ShowAsAction.Never);
            IMenuItem searchItem = menu.Add(0, MENU_SEARCH, 0, "Rechercher");
            searchItem.SetIcon(Resource.Drawable.ic_search);
            searchItem.SetShowAsActionFlags(ShowAsAction.Always);
                    
            MaterialSearchView.SetMenuItem(searchItem,this);
            
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Both handlers set the same search string, so the list filters as the user types; only a
        /// submit returns true.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            OnSearchTextChange(newText);
            return false;
        }

        public bool OnQueryTextSubmit(string query)
        {
            OnSearchTextChange(query);
            return true;
        }

        void OnSearchTextChange(string _text)
        {
            ViewModel.SearchString = _text;
        }

        /// <summary>
        /// Check-all is consumed here; any other id, including the 601 save id, goes on to
        /// BackingResultActivity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_CHECK))
            {
                ViewModel.CheckAllClick();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Back first closes an open search bar and only leaves the screen when no search is open.
        /// </summary>
        public override void OnBackPressed()
        {
            if(MaterialSearchView.IsSearchOpen)
                MaterialSearchView.CloseSearch();
            else
                base.OnBackPressed();
        }

        protected override void FindActivityViews()
        {
            pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            vEmptySearchPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptySearchPlaceHolder);
            // The message view is looked up inside vEmptyPlaceHolder rather than in the whole
            // layout.
            vEmptyPlaceHolderMessage = vEmptyPlaceHolder.FindViewById<AppCompatTextView>(Resource.Id.common_placeholder_tv);
            rvPatient = FindViewById<RecyclerView>(Resource.Id.rvPatient);
            fab = FindViewById<FloatingActionButton>(Resource.Id.fab);

        }

        protected override int LayoutRessourceId => Resource.Layout.a_check_patient_list_import;
    }

}
