/*
 * Runs the patient list screen: a ViewPager with a recent-patients fragment and an all-patients
 * fragment tied to a TabLayout, plus a search view that writes the view model's search string. It
 * also shows a floating button that opens a small create/import menu. OnCreate builds both
 * fragments, wires view model callbacks, looks up the views and binds ShowBtAdd to the button's
 * visibility. Tab changes and data changes both call UpdateScroll, which stops the header from
 * collapsing while the current fragment shows its empty placeholder. Back presses close the menu
 * first, then the search, and only then leave the screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Com.Miguelcatalan.Materialsearchview;
using Selvolia.Medical.AlbuSoins.App.Core;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;
using System;
using System.Collections.Generic;
using AlertDialog = Android.App.AlertDialog;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ParentActivity = typeof(HomeActivity), ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PatientsListActivity : FragmentedActivity<PatientsListActivity, PatientsListViewModel>, TabLayout.IOnTabSelectedListener, MaterialSearchView.IOnQueryTextListener
    {
        private const int MENU_SEARCH = 1;

        private ViewPager Pager;

        private AllPatientsFragment AllPatientsFm;
        private RecentPatientsFragment RecentPatientsFm;

        private int ScrollFlag;
        private FrameLayout FlScrollable;

        private bool IsFabOpened;
        private View VFabOverlay;
        private LinearLayout LlImportContainer;
        private LinearLayout LlCreateContainer;
        private FloatingActionButton FabOpen;
        private FloatingActionButton FabImport;
        private FloatingActionButton FabCreate;
        private TextView TvImport;
        private TextView TvCreate;
        private Color StatusBarDefaultColor, StatusBarFabMenuColor;

        private MaterialSearchView MaterialSearchView;
        private TabLayout tabLayout;
        public ProgressBar pbSyncLoader;

        protected override void OnCreate(Bundle bundle)
        {
            // Both fragments exist before base.OnCreate runs. Fragments returns these two fields,
            // so creating them later would make it return nulls until then.
            AllPatientsFm = AllPatientsFragment.NewInstance();
            RecentPatientsFm = RecentPatientsFragment.NewInstance();

            base.OnCreate(bundle);

            // The callback can arrive after the activity is destroyed; the check keeps it from
            // touching views that are gone.
            this.ViewModel.OnDataChanged = () =>
            {
                if (!IsDestroyed)
                {
                    UpdateScroll();
                }
            };

            FlScrollable = FindViewById<FrameLayout>(Resource.Id.flScrollable);
            // The scroll flags declared in the layout are saved here, so UpdateScroll can restore
            // them after setting the flags to 0.
            ScrollFlag = ((AppBarLayout.LayoutParams)FlScrollable.LayoutParameters).ScrollFlags;

            VFabOverlay = FindViewById(Resource.Id.fabOverlay);
            LlImportContainer = FindViewById<LinearLayout>(Resource.Id.llFabImportContainer);
            LlCreateContainer = FindViewById<LinearLayout>(Resource.Id.llFabCreateContainer);
            FabOpen = FindViewById<FloatingActionButton>(Resource.Id.btPatientForm);
            FabImport = FindViewById<FloatingActionButton>(Resource.Id.fabImport);
            FabCreate = FindViewById<FloatingActionButton>(Resource.Id.fabCreate);
            TvImport = FindViewById<TextView>(Resource.Id.tvImport);
            TvCreate = FindViewById<TextView>(Resource.Id.tvCreate);
            StatusBarDefaultColor = new Color(ContextCompat.GetColor(this, Resource.Color.accent_dark));
            StatusBarFabMenuColor = new Color(ContextCompat.GetColor(this, Resource.Color.statusbar_fabmenu));

            Pager = FindViewById<ViewPager>(Resource.Id.patientsPager);
            tabLayout = (TabLayout)FindViewById(Resource.Id.patientsTabs);

            Pager.Adapter = new PatientsPageAdapter(SupportFragmentManager, AllPatientsFm, RecentPatientsFm, ViewModel.Titles);
            // Restores the tab stored in the view model without animation before the tabs are
            // attached.
            Pager.SetCurrentItem(ViewModel.CurrentFragment, false);
            tabLayout.SetupWithViewPager(Pager);
            tabLayout.SetOnTabSelectedListener(this);

            // With tabs shown, a finished data load may jump to the all-patients tab when
            // NeedSwitchToAllTab says so. Without tabs, the all-patients page is forced at once.
            if (ViewModel.PatientsList.ShowTabs)
            {
                ViewModel.OnDataLoadFinished = () =>
                {
                    if (!IsDestroyed && ViewModel.NeedSwitchToAllTab())
                        Pager.SetCurrentItem(PatientsListViewModel.TabAllPatients, false);
                };
            }
            else
            {
                tabLayout.Visibility = ViewStates.Gone;
                Pager.SetCurrentItem(PatientsListViewModel.TabAllPatients, false);
            }


            MaterialSearchView = FindViewById<MaterialSearchView>(Resource.Id.msv_search);
            MaterialSearchView.SetOnQueryTextListener(this);

            // The binding only shows or hides FabOpen; its Click handler is added once, so one
            // tap toggles the menu once however often ShowBtAdd turns true.
            BuildBinding<bool>(vm => vm.PatientsList.ShowBtAdd, () =>
            {
                if (ViewModel.PatientsList.ShowBtAdd)
                {
                    FabOpen.SetVisibility(ViewStates.Visible);
                }
                else
                    FabOpen.SetVisibility(ViewStates.Gone);
            });
            FabOpen.Click += (sender, e) => ToggleFabMenu();

            VFabOverlay.Click += (sender, e) => ToggleFabMenu();

            // The create button and its label do the same thing: close the menu, then ask the view
            // model to open the patient form. The import pair works the same way.
            FabCreate.Click += (sender, e) =>
            {
                ToggleFabMenu();
                ViewModel.PatientFormClicked();
            };
            TvCreate.Click += (sender, e) =>
            {
                ToggleFabMenu();
                ViewModel.PatientFormClicked();
            };
            FabImport.Click += (sender, e) =>
            {
                ToggleFabMenu();
                ViewModel.PatientImportClicked();
            };
            TvImport.Click += (sender, e) =>
            {
                ToggleFabMenu();
                ViewModel.PatientImportClicked();
            };
        }

        /// <summary>
        /// Opens or closes the create/import menu. Closing always runs; opening only happens when
        /// NeedToShowPatientImport is true, otherwise that call opens the patient form instead.
        /// </summary>
        private void ToggleFabMenu()
        {
            const int duration = 120;

            // Closing slides both containers back to their resting place and fades them out,
            // setting them to Gone only when the animation ends. The overlay fades out as well,
            // and the button turns back to 0 degrees.
            if (IsFabOpened)
            {
                IsFabOpened = false;
                LlCreateContainer.Animate()
                    .SetDuration(duration)
                    .TranslationY(0)
                    .Alpha(0)
                    .WithEndAction(new Runnable(() => LlCreateContainer.Visibility = ViewStates.Gone));
                LlImportContainer.Animate()
                    .SetDuration(duration)
                    .TranslationY(0)
                    .Alpha(0)
                    .WithEndAction(new Runnable(() => LlImportContainer.Visibility = ViewStates.Gone));
                VFabOverlay.Animate()
                    .SetDuration(duration)
                    .Alpha(0)
                    .WithEndAction(new Runnable(() => VFabOverlay.Visibility = ViewStates.Gone));
                FabOpen.Animate().SetDuration(duration).Rotation(0);

                // SetStatusBarColor is only called on Lollipop (API 21) and later.
                if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                    Window.SetStatusBarColor(StatusBarDefaultColor);
            }
            else
            {
                if (ViewModel.NeedToShowPatientImport())
                {
                    IsFabOpened = true;
                    // The create row rises by one item height plus a margin, and the import row by
                    // two heights plus the margin. If DpToPx returns 112 for 56 and 16 for 8, they
                    // move up 128 px and 240 px.
                    var itemHeightPx = DimensionHelper.DpToPx(56);
                    var itemMarginPx = DimensionHelper.DpToPx(8);

                    // Views are made Visible in the start action so they can be seen while they
                    // fade in.
                    LlCreateContainer.Animate()
                        .SetDuration(duration)
                        .TranslationY(-(itemHeightPx + itemMarginPx))
                        .Alpha(1)
                        .WithStartAction(new Runnable(() => LlCreateContainer.Visibility = ViewStates.Visible));
                    LlImportContainer.Animate()
                        .SetDuration(duration)
                        .TranslationY(-(itemHeightPx * 2 + itemMarginPx))
                        .Alpha(1)
                        .WithStartAction(new Runnable(() => LlImportContainer.Visibility = ViewStates.Visible));
                    VFabOverlay.Animate()
                        .SetDuration(duration)
                        .Alpha(1)
                        .WithStartAction(new Runnable(() => VFabOverlay.Visibility = ViewStates.Visible));
                    // The button turns 135 degrees while the menu is open, and closing turns it
                    // back to 0.
                    FabOpen.Animate().SetDuration(duration).Rotation(135);

                    if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                        Window.SetStatusBarColor(StatusBarFabMenuColor);
                }
            }
        }

        #region Overrides

        /// <summary>
        /// The order matters: an open menu closes first, then an open search, and only a third
        /// press goes to the base back handling.
        /// </summary>
        public override void OnBackPressed()
        {
            if (IsFabOpened)
                ToggleFabMenu();
            else if (MaterialSearchView.IsSearchOpen)
                MaterialSearchView.CloseSearch();
            else
                base.OnBackPressed();
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // The add tutorial appears only for logins other than Aidant and only while
            // TutoPatientsAdd is false. It runs after a 400 ms sleep handed to Async, and the
            // button is passed as a lambda so it is read when the tutorial needs it.
            if (SettingsHelper.LoginType != eAppCompteType.Aidant && !SettingsHelper.TutoPatientsAdd)
            {
                new Async(() => System.Threading.Thread.Sleep(400), () =>
                {
                    ViewModel.ShowTutoPatientsAdd(() => FabOpen);
                }).Execute();
            }

            // The first child of the TabLayout holds the tab views, and TabRecents and
            // TabAllPatients are used as indexes into it. The toolbar's first child and a 70 dp
            // value are passed along with them.
            ViewModel.NeedShowTabTutos(() =>
            {
                var tabBar = (ViewGroup)tabLayout.GetChildAt(0);

                new Async(() => System.Threading.Thread.Sleep(400), () =>
                {
                    ViewModel.ShowTabTutos(
                        () => Toolbar.GetChildAt(0),
                        () => tabBar.GetChildAt(PatientsListViewModel.TabRecents),
                        () => tabBar.GetChildAt(PatientsListViewModel.TabAllPatients),
                        DimensionHelper.DpToPx(70)
                    );
                }).Execute();
            });
        }

        protected override int LayoutRessourceId => Resource.Layout.a_patients;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The search item is added with id MENU_SEARCH, always shown, and handed to the search
            // view, which takes charge of it.
            var item = menu.Add(0, MENU_SEARCH, 0, "Rechercher");
            item.SetIcon(Resource.Drawable.ic_search);
            item.SetShowAsActionFlags(ShowAsAction.Always);
            MaterialSearchView.SetMenuItem(item);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Typing and submitting both push the text to SearchString. Only a submit returns true.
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

        private void OnSearchTextChange(string _text)
        {
            ViewModel.SearchString = _text;
        }

        public override bool IsRoot => false;
        /// <summary>
        /// Lists the fragments as recent first, then all patients.
        /// </summary>
        public override IEnumerable<FragmentBase<Factory, eViewKind, DatabaseManager, LogManager, Guid>> Fragments => new FragmentBase<Factory, eViewKind, DatabaseManager, LogManager, Guid>[] { RecentPatientsFm, AllPatientsFm };

        // On gère le changement d'onglet sur retour arrière de FormPatient dans les cas suivants :
        // - Dans le cas d'une redirection du Menu vers Nouveau patient / Nouvelle prescription
        // - Validation d'un nouveau patient depuis la page PatientsList
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only an Ok result for request code 43 moves to the all-patients tab; any other
            // result leaves the tab unchanged.
            if (resultCode == Result.Ok && requestCode == 43)
                Pager.SetCurrentItem(PatientsListViewModel.TabAllPatients, false);
        }

        private void UpdateScroll()
        {
            // Reads the view model of the current tab's fragment. Flags of 0 pin the header while
            // the empty placeholder shows; otherwise the saved flags are restored. Assigning
            // LayoutParameters again is what applies the change.
            var fragmentVM = (PatientsFragmentViewModel)ViewModel.GetFragmentViewModel(ViewModel.CurrentFragment);
            var flParams = (AppBarLayout.LayoutParams)FlScrollable.LayoutParameters;
            flParams.ScrollFlags = fragmentVM.ShowEmptyPlaceHolder ? 0 : ScrollFlag;
            FlScrollable.LayoutParameters = flParams;
        }

        // TabLayout.IOnTabSelectedListener
        public void OnTabSelected(TabLayout.Tab tab)
        {
            // OnSelectedTabChanged runs first because UpdateScroll then reads
            // ViewModel.CurrentFragment for the new tab.
            ViewModel.OnSelectedTabChanged(tab.Position);
            Pager.SetCurrentItem(tab.Position, true);
            UpdateScroll();
        }

        public void OnTabReselected(TabLayout.Tab tab) { }
        public void OnTabUnselected(TabLayout.Tab tab) { }

        #endregion

        protected override void FindActivityViews()
        {
            // pbSyncLoader is public, and this override is where it gets looked up.
            pbSyncLoader = FindViewById<ProgressBar>(Resource.Id.pbSyncLoader);
        }
    }
}
