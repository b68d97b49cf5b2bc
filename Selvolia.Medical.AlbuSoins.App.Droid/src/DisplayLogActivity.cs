/*
 * Detail screen for one log entry. It resolves six text views (date, device, id, patient, message,
 * stack trace) from its layout so the base class and view model can fill them.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Selvolia.Medical.AlbuSoins.App.Common;
using Selvolia.Medical.AlbuSoins.App.Common.Views;
using Selvolia.Medical.AlbuSoins.App.Extensions;

namespace Selvolia.Medical.AlbuSoins.App.Droid {
    /// <summary>
    /// Handles rotation, resize and keyboard changes itself, so the activity is not rebuilt.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class DisplayLogActivity : NotMainActivity<DisplayLogActivity, DisplayLogViewModel>
    {
        protected override int LayoutRessourceId { get => Resource.Layout.a_display_log; }

        /// <summary>
        /// Public fields stay null until FindActivityViews runs.
        /// </summary>
        public AppCompatTextView tvwLogDate, tvwLogDevice, tvwLogId, tvwLogPatient, tvwLogMessage, tvwLogStackTrace;

        /// <summary>
        /// Each lookup matches a field to its layout id. A wrong id leaves that field null.
        /// </summary>
        protected override void FindActivityViews()
        {
            tvwLogDate = FindViewById<AppCompatTextView>(Resource.Id.tvwLogDate);
            tvwLogDevice = FindViewById<AppCompatTextView>(Resource.Id.tvwLogDevice);
            tvwLogId = FindViewById<AppCompatTextView>(Resource.Id.tvwLogId);
            tvwLogPatient = FindViewById<AppCompatTextView>(Resource.Id.tvwLogPatient);
            tvwLogMessage = FindViewById<AppCompatTextView>(Resource.Id.tvwLogMessage);
            tvwLogStackTrace = FindViewById<AppCompatTextView>(Resource.Id.tvwLogStackTrace);
        }
    }
}
