/*
 * Patient timeline screen, with PatientsListActivity declared as its parent. OnCreate registers
 * bindings that carry TimelineViewModel properties to the toolbar items, the add button, the
 * pull-to-refresh spinner and the patient header's collapse behaviour. OnCreateOptionsMenu builds
 * the items those bindings touch: menu group 0 holds the normal actions and group 1 the
 * save-sequence action. Sequence mode swaps which group is visible. Bindings can fire before the
 * menu exists, so they null-check the items and the stored menu.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Support.Design.Widget;
using Android.Content.PM;
using Android.Support.V4.Widget;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Views;
using Selvolia.Mobile.Common.Droid;
using I18NPortable;
using Android.Text;
using IMenu = Android.Views.IMenu;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ParentActivity = typeof(PatientsListActivity), ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class TimelineActivity : NotMainActivity<TimelineActivity, TimelineViewModel>
    {
        public SwipeRefreshLayout refreshLayout;
        private IMenuItem GraphItem;
        private IMenuItem SequenceItem;
        private IMenuItem SaveSequenceItem;

        private const int MENU_GRAPH = 1;
        private const int MENU_EXPORT = 2;
        private const int MENU_SHARE = 3;
        private const int MENU_SEQUENCE = 4;
        private const int MENU_SAVE_SEQUENCE = 5;
        /// <summary>
        /// The scroll flags the header had in the layout. They are captured once in OnCreate so
        /// they can be restored after being cleared for the empty placeholder.
        /// </summary>
        int scrollFlag;

        private FrameLayout flPatient;
        /// <summary>
        /// Kept from OnCreateOptionsMenu so the sequence-mode binding can toggle menu groups. It is
        /// null until the menu is created.
        /// </summary>
        private IMenu menu;

        public ImageView ivwAvatar;
        public AppCompatTextView tvwName;
        public AppCompatTextView tvwAge;
        public AppCompatTextView tvwCity;
        public FloatingActionButton btAddElement;
        public ProgressBar pbLoading;
        public LinearLayout vEmptyPlaceHolder;
        public ProgressBar pbSyncLoader;
        public RecyclerView rvTimeline;
        public FrameLayout btSeePatient;
        public SwipeRefreshLayout swipeContainer;

        protected override int LayoutRessourceId => Resource.Layout.a_timeline;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The same view as swipeContainer, looked up again by the same id.
            refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
            refreshLayout.SetColorSchemeResources(Resource.Color.as_blue);
            // flPatient is the same view as btSeePatient. Its layout parameters must be
            // AppBarLayout.LayoutParams, or this cast throws.
            flPatient = FindViewById<FrameLayout>(Resource.Id.btSeePatient);
            scrollFlag = ((AppBarLayout.LayoutParams)flPatient.LayoutParameters).ScrollFlags;

            this.BuildBinding((TimelineViewModel vm) => vm.GraphEnabled,
                () =>
                {
                    GraphItem?.SetVisible(ViewModel.GraphEnabled);
                });

            this.BuildBinding((TimelineViewModel vm) => vm.ShowSaveSequenceButton,
                () =>
                {
                    // A null value leaves the save-sequence item as it is. Only true or false
                    // changes its visibility.
                    if (ViewModel.ShowSaveSequenceButton.HasValue)
                    {
                        SaveSequenceItem?.SetVisible(ViewModel.ShowSaveSequenceButton.Value);
                    }
                });

            this.BuildBinding((TimelineViewModel vm) => vm.Timeline.ShowBtSequence,
                () =>
                {
                    SequenceItem?.SetVisible(ViewModel.Timeline.ShowBtSequence);
                });

            this.BuildBinding((TimelineViewModel vm) => vm.Timeline.ShowBtAdd,
                () =>
                {
                    btAddElement.SetVisibility(ViewModel.Timeline.ShowBtAdd ? ViewStates.Visible : ViewStates.Gone);
                });

            // Without the network version, the spinner is forced off and no binding to
            // ContainerRefreshing is made, so the view model's refreshing state is not shown.
            if (SettingsHelper.HasNetworkVersion)
            {
                this.BuildBinding((TimelineViewModel vm) => vm.ContainerRefreshing,
                () =>
                {
                    refreshLayout.Refreshing = ViewModel.ContainerRefreshing;
                });
            }
            else
            {
                refreshLayout.Refreshing = false;
            }

            this.BuildBinding((TimelineViewModel vm) => vm.ShowEmptyPlaceHolder,
                () =>
                {
                    AppBarLayout.LayoutParams lp = (AppBarLayout.LayoutParams)flPatient.LayoutParameters;
                    // A flag value of 0 stops the header from scrolling away while the empty
                    // placeholder shows; otherwise the flags captured from the layout are
                    // restored. Reassigning LayoutParameters makes the view apply the change.
                    lp.ScrollFlags = ViewModel.ShowEmptyPlaceHolder ? 0 : scrollFlag;
                    flPatient.LayoutParameters = lp;
                });

            this.BuildBinding((TimelineViewModel vm) => vm.ModeSequence,
                () =>
                {
                    // Until the menu exists this binding does nothing. The menu itself is first
                    // built in its normal-mode arrangement.
                    if (this.menu != null)
                    {
                        if (ViewModel.ModeSequence)
                        {
                            // On entering sequence mode, the normal actions are hidden and the
                            // save-sequence group is shown, but its item stays hidden until the
                            // ShowSaveSequenceButton binding reveals it. The home icon becomes a
                            // close icon, the add button is hidden and the patient header stops
                            // taking clicks.
                            this.menu.SetGroupVisible(0, false);
                            this.menu.SetGroupVisible(1, true);
                            SaveSequenceItem.SetVisible(false);
                            AppCompat.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_action_navigation_close_inverted);
                            btAddElement.SetVisibility(ViewStates.Gone);
                            flPatient.Clickable = false;
                        }
                        else
                        {
                            // On leaving sequence mode, the normal group, the back arrow and the
                            // header click are restored, and the add button follows ShowBtAdd
                            // again.
                            this.menu.SetGroupVisible(0, true);
                            this.menu.SetGroupVisible(1, false);
                            AppCompat.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_action_navigation_arrow_back_inverted);
                            btAddElement.SetVisibility(ViewModel.Timeline.ShowBtAdd ? ViewStates.Visible : ViewStates.Gone);
                            flPatient.Clickable = true;
                        }
                    }
                });
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Tutorials run only while at least one of the two timeline tutorial flags is false.
            // The lambdas let the view model fetch the add button and the avatar when it needs
            // them.
            if (!SettingsHelper.TutoTimelineAdd || !SettingsHelper.TutoTimelinePatient)
            {
                new Async(() =>
                {
                // A fixed 400 ms pause runs before the second delegate shows the tutorials.
                System.Threading.Thread.Sleep(400);
                    //attendre quoi??? sinon l'affichage des blurs bug suite au positionnement dans un scroll layout
                },
                () =>
                {
                    ViewModel.ShowTutos(() => btAddElement, () => ivwAvatar);
                }).Execute();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Stored for the ModeSequence binding, which can run long after this call.
            this.menu = menu;
            // The sequence item is created only when the timeline allows it and sequences are not
            // disabled globally. Otherwise SequenceItem stays null and its binding skips it.
            if (ViewModel.Timeline.ShowBtSequence && !GlobalConsts.DisableSequence)
            {
                SequenceItem = menu.Add(0, MENU_SEQUENCE, 0, "createRoutine".Translate());
                SequenceItem.SetShowAsActionFlags(ShowAsAction.Never);
            }

            GraphItem = menu.Add(0, MENU_GRAPH, 0, "showGraphs".Translate());
            GraphItem.SetIcon(Resource.Drawable.ic_action_courbe);
            GraphItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            // Initial visibility comes from GraphEnabled; the GraphEnabled binding updates it
            // afterwards.
            GraphItem.SetVisible(ViewModel.GraphEnabled);
            var itemExport = menu.Add(0, MENU_EXPORT, 0, "exportTimeline".Translate());
            itemExport.SetShowAsActionFlags(ShowAsAction.Never);
            if (ViewModel.Timeline.ShowBtShare)
            {
                var itemShare = menu.Add(0, MENU_SHARE, 0, "share".Translate());
                itemShare.SetShowAsActionFlags(ShowAsAction.Never);
            }

            // The save-sequence item sits alone in group 1, which starts hidden. Its title is read
            // from GetSequenceNextButtonText only here, when the menu is built.
            SaveSequenceItem = menu.Add(1, MENU_SAVE_SEQUENCE, 0, ViewModel.GetSequenceNextButtonText);
            SaveSequenceItem.SetShowAsActionFlags(ShowAsAction.Always);

            menu.SetGroupVisible(1, false);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // In sequence mode, the home button leaves sequence mode and returns true, so the base
            // class does not handle it.
            if (item.ItemId == Android.Resource.Id.Home && ViewModel.ModeSequence)
            {
                ViewModel.SwitchSequenceMode();
                return true;
            }

            // The other actions call the matching view model method and then still fall through to
            // base.OnOptionsItemSelected. Unknown ids go straight to base.
            switch (item.ItemId)
            {
                case MENU_EXPORT:
                    ViewModel.ExportPatient();
                    break;
                case MENU_SHARE:
                    ViewModel.SharePatient();
                    break;
                case MENU_GRAPH:
                    ViewModel.ShowGraph();
                    break;
                case MENU_SEQUENCE:
                    ViewModel.SwitchSequenceMode();
                    break;
                case MENU_SAVE_SEQUENCE:
                    ViewModel.SaveSequence();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            ivwAvatar = FindViewById<ImageView>(Resource.Id.ivwAvatar);
            tvwName = FindViewById<AppCompatTextView>(Resource.Id.tvwName);
            tvwAge = FindViewById<AppCompatTextView>(Resource.Id.tvwAge);
            tvwCity = FindViewById<AppCompatTextView>(Resource.Id.tvwCity);
            btAddElement = FindViewById<FloatingActionButton>(Resource.Id.btAddElement);
            pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            pbSyncLoader = FindViewById<ProgressBar>(Resource.Id.pbSyncLoader);
            rvTimeline = FindViewById<RecyclerView>(Resource.Id.rvTimeline);
            btSeePatient = FindViewById<FrameLayout>(Resource.Id.btSeePatient);
            swipeContainer = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
        }
    }
}
