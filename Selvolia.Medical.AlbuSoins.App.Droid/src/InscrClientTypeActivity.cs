/*
 * Inflates its layout and looks up one RecyclerView for the data source; all other behaviour comes
 * from InscrActivityBase and InscrClientTypeViewModel.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class InscrClientTypeActivity : InscrActivityBase<InscrClientTypeActivity, InscrClientTypeViewModel>
    {
        public RecyclerView rvDataSource;

        protected override int LayoutRessourceId => Resource.Layout.a_inscr_clienttype;

        protected override void FindActivityViews()
        {
            rvDataSource = FindViewById<RecyclerView>(Resource.Id.rvDataSource);
        }
    }
}
