/*
 * Android screen showing a written export: a text view for its file and a RecyclerView for its
 * entries. Both are looked up by id once the a_report layout is inflated, and their content comes
 * from ReportViewModel.
 */
using Android.App;
using Android.Support.V7.Widget;
using Android.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// The export written: its file and its entries.
    /// </summary>
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class ReportActivity : NotMainActivity<ReportActivity, ReportViewModel>
    {
        public TextView tvwReportFile;
        public RecyclerView rvReport;

        protected override int LayoutRessourceId
        {
            get
            {
                return Resource.Layout.a_report;
            }
        }

        protected override void FindActivityViews()
        {
            tvwReportFile = FindViewById<TextView>(Resource.Id.tvwReportFile);
            rvReport = FindViewById<RecyclerView>(Resource.Id.rvReport);
        }
    }
}
