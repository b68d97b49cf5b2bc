/*
 * Activity showing a list of elements in one RecyclerView; this class supplies only the layout and
 * the view lookup, and the view model holds the logic.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class AddElement : NotMainActivity<AddElement, AddElementViewModel>
    {
        public RecyclerView rvElements;

        protected override int LayoutRessourceId => Resource.Layout.a_add_element;

        protected override void FindActivityViews()
        {
            rvElements = FindViewById<RecyclerView>(Resource.Id.rvElements);
        }
    }
}
