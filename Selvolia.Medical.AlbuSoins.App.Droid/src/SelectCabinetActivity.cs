/*
 * Cabinet picker screen. It shows the cabinets in a recycler view with a loading spinner and adds
 * an "OK" action that asks the view model to validate the selection.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using I18NPortable;
using ReactiveUI;
using Selvolia.Medical.AlbuSoins.App.Common;
using Selvolia.Medical.AlbuSoins.App.Common.Views;
using Selvolia.Medical.AlbuSoins.App.Droid.Adapters;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid {
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class SelectCabinetActivity : NotMainActivity<SelectCabinetActivity, SelectCabinetViewModel>
    {
        /// <summary>
        /// Menu item id checked in OnOptionsItemSelected.
        /// </summary>
        const int MENU_SAVE = 1;

        protected override int LayoutRessourceId { get => Resource.Layout.a_select_cabinet; }

        public override bool OnCreateOptionsMenu(IMenu menu) {
            // The title "OK" is not translated. The done icon is shown in the action bar when
            // there is room.
            var miSave = menu.Add(0, MENU_SAVE, 0, "OK");
            miSave.SetIcon(Droid.Resource.Drawable.ic_action_done);
            miSave.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item) {
            // After validating, it still returns the base result instead of true, so the base
            // class also sees the selection.
            if(item.ItemId.Equals(MENU_SAVE))
                ViewModel.Validate();
            return base.OnOptionsItemSelected(item);
        }

        public RecyclerView rvCabinets;
        public ProgressBar pbLoading;

        /// <summary>
        /// Fills rvCabinets and pbLoading from the a_select_cabinet layout.
        /// </summary>
        protected override void FindActivityViews()
        {
            rvCabinets = FindViewById<RecyclerView>(Resource.Id.rvCabinets);
            pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
        }
    }
}
