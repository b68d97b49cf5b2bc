/*
 * List screen for choosing a soin type. It binds a RecyclerView and a floating add button from the
 * a_select_soin_type layout, with SelectSoinTypeViewModel as its view model.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.OS;
using Android.Support.Design.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class SelectSoinTypeActivity : NotMainActivity<SelectSoinTypeActivity, SelectSoinTypeViewModel>
    {
        public RecyclerView rvSelectSoinType;
        public FloatingActionButton btAddElement;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Adds nothing to the base class's creation step.
            base.OnCreate(savedInstanceState);
        }

        protected override void FindActivityViews()
        {
            rvSelectSoinType = FindViewById<RecyclerView>(Resource.Id.rvSelectSoinType);
            btAddElement = FindViewById<FloatingActionButton>(Resource.Id.btAddElement);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_select_soin_type;
    }
}
