/*
 * List screen for choosing a constante type. It binds a RecyclerView and a floating add button
 * from the a_select_constante_type layout, with SelectConstanteTypeViewModel as its view model.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class SelectConstanteTypeActivity : NotMainActivity<SelectConstanteTypeActivity, SelectConstanteTypeViewModel>
    {
        public RecyclerView rvConstante;
        public FloatingActionButton btAddElement;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Adds nothing to the base class's creation step.
            base.OnCreate(savedInstanceState);
        }

        protected override void FindActivityViews()
        {
            rvConstante = FindViewById<RecyclerView>(Resource.Id.rvConstante);
            btAddElement = FindViewById<FloatingActionButton>(Resource.Id.btAddElement);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_select_constante_type;
    }
}
