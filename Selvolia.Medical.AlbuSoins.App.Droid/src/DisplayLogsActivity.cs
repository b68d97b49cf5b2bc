/*
 * List screen for error logs. It resolves a delete-all button, a loading spinner, an empty-state
 * placeholder and the recycler view holding the entries. Filling them and switching between them
 * is left to the base class and the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Widget;
using ReactiveUI;
using Selvolia.Medical.AlbuSoins.App.Common;
using Selvolia.Medical.AlbuSoins.App.Common.Views;
using Selvolia.Medical.AlbuSoins.App.Droid.Adapters;
using Selvolia.Medical.AlbuSoins.App.Extensions;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid {
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class DisplayLogsActivity : NotMainActivity<DisplayLogsActivity, DisplayLogsViewModel>
    {
        /// <summary>
        /// Stays null until FindActivityViews runs. The empty placeholder and the recycler view are
        /// separate views, presumably shown one at a time.
        /// </summary>
        public FloatingActionButton btDeleteAll;
        public ProgressBar pbLoading;
        public LinearLayout vEmptyPlaceHolder;
        public RecyclerView rvErrorLogs;

        protected override int LayoutRessourceId { get => Resource.Layout.a_display_logs; }

        /// <summary>
        /// Must run after the a_display_logs layout is inflated, or every lookup returns null.
        /// </summary>
        protected override void FindActivityViews()
        {
            btDeleteAll = FindViewById<FloatingActionButton>(Resource.Id.btDeleteAll);
            pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            rvErrorLogs = FindViewById<RecyclerView>(Resource.Id.rvErrorLogs);
        }
    }
}
