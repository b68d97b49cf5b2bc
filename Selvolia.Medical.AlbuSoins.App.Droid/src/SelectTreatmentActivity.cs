/*
 * Treatment selection list with pull-to-refresh and two menu actions. The first is a provide
 * button whose label comes from GetRightBarButtonText and whose visibility follows ShowProvideBt.
 * The second is a check-all item that exists only outside sequence mode. ModeSequence is read in
 * OnCreate, to hide the floating button and skip the check-all binding, and again in
 * OnCreateOptionsMenu, to skip creating that item. The swipe container's refreshing state is bound
 * only when SettingsHelper.HasNetworkVersion is true.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class SelectTreatmentActivity : NotMainActivity<SelectTreatmentActivity, SelectTreatmentViewModel>
    {
        private const int MENU_PROVIDE = 2;
        private const int MENU_CHECK = 3;

        private IMenuItem mCheck;
        private IMenuItem ProvideItem;

        public RecyclerView rvTreatments;
        public LinearLayout vEmptyPlaceHolder;
        public Android.Support.Design.Widget.FloatingActionButton fab;
        public SwipeRefreshLayout swipeContainer;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // This binding takes a parameterless callback that rereads ShowProvideBt. The null
            // check covers calls that arrive before OnCreateOptionsMenu has created the item.
            BuildBinding<bool>(vm => vm.ShowProvideBt, () =>
            {
                if (ProvideItem != null)
                    ProvideItem.SetVisible(ViewModel.ShowProvideBt);
            });

            if (ViewModel.ModeSequence)
            {
                // fab must already be assigned here, since it is used right after base.OnCreate
                // returns.
                fab.SetVisibility(ViewStates.Gone);
            }
            else
            {
                BuildBinding<string>(vm => vm.CheckAllText, text => { if (mCheck != null) mCheck.SetTitle(text); });
            }

            if (SettingsHelper.HasNetworkVersion)
            {
                BuildBinding<bool>(vm => vm.ContainerRefreshing, () => { this.swipeContainer.Refreshing = ViewModel.ContainerRefreshing; });
            }
            else
            {
                // Without the network version, the refreshing state is not bound; it is only set
                // to false once here.
                this.swipeContainer.Refreshing = false;
            }
        }

        protected override int LayoutRessourceId => Resource.Layout.a_treatment_select;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            ProvideItem = menu.Add(0, MENU_PROVIDE, 1, ViewModel.GetRightBarButtonText());
            ProvideItem.SetShowAsActionFlags(ShowAsAction.Always);
            // Visibility is taken from the current value because the binding may have fired before
            // this item existed.
            ProvideItem.SetVisible(ViewModel.ShowProvideBt);

            if (!ViewModel.ModeSequence)
            {
                mCheck = menu.Add(0, MENU_CHECK, 2, ViewModel.CheckAllText);
                mCheck.SetShowAsActionFlags(ShowAsAction.Never);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case MENU_PROVIDE:
                    ViewModel.OnProvideBtClicked();
                    return true;
                case MENU_CHECK:
                    ViewModel.CheckAllClick();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        protected override void FindActivityViews()
        {
            rvTreatments = (RecyclerView)FindViewById (Resource.Id.rvTreatments);
            vEmptyPlaceHolder = (LinearLayout)FindViewById (Resource.Id.vEmptyPlaceHolder);
            fab = (Android.Support.Design.Widget.FloatingActionButton)FindViewById (Resource.Id.fab);
            swipeContainer = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
        }
    }
}
