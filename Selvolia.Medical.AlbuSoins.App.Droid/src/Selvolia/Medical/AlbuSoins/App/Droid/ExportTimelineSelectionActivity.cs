/*
 * Android screen listing the chosen period's entries in a RecyclerView, bound to
 * ExportTimelineSelectionViewModel. Its single menu action calls the view model's Export, which
 * makes the export from the entries selected.
 */
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// The period's entries, to choose those exported; the menu makes the export.
    /// </summary>
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class ExportTimelineSelectionActivity : NotMainActivity<ExportTimelineSelectionActivity, ExportTimelineSelectionViewModel>
    {
        private const int MENU_EXPORT = 1;

        public RecyclerView rvTimeline;

        protected override int LayoutRessourceId
        {
            get
            {
                return Resource.Layout.a_export_timeline_selection;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu _menu)
        {
            // ShowAsAction.Always keeps "Exporter" in the action bar rather than in the overflow
            // menu, as it is the action this screen leads to.
            _menu.Add(0, MENU_EXPORT, 0, "Exporter").SetShowAsActionFlags(ShowAsAction.Always);
            return base.OnCreateOptionsMenu(_menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem _item)
        {
            // Returning true marks the export item as handled; other items fall through to the
            // base activity.
            if (_item.ItemId == MENU_EXPORT)
            {
                ViewModel.Export();
                return true;
            }
            return base.OnOptionsItemSelected(_item);
        }

        protected override void FindActivityViews()
        {
            rvTimeline = FindViewById<RecyclerView>(Resource.Id.rvTimeline);
        }
    }
}
