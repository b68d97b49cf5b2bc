/*
 * Android screen explaining the export before the first one. It only inflates its layout and looks
 * up the explanation text and the continue button. What they show and do is left to
 * ExportTimelineInfoViewModel and the base activity.
 */
using Android.App;
using Android.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// What the export does, before the first one.
    /// </summary>
    [Activity(ConfigurationChanges = Selvolia.Mobile.Common.Core.Droid.AppConstants.ActivityChangesConfiguration)]
    public class ExportTimelineInfoActivity : NotMainActivity<ExportTimelineInfoActivity, ExportTimelineInfoViewModel>
    {
        public TextView tvwExportInfo;
        public Button btContinue;

        protected override int LayoutRessourceId
        {
            get
            {
                return Resource.Layout.a_export_timeline_info;
            }
        }

        protected override void FindActivityViews()
        {
            tvwExportInfo = FindViewById<TextView>(Resource.Id.tvwExportInfo);
            btContinue = FindViewById<Button>(Resource.Id.btContinue);
        }
    }
}
