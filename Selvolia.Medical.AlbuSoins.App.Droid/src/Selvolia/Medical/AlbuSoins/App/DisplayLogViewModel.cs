/*
 * Shows one stored error on its own screen. The constructor registers an initiator that copies the
 * log chosen on the errors list, and each bound property turns one field of that log into the text
 * of one view. Every getter reads Log directly, so they all need it set before the screen is
 * bound.
 */
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// One error the app kept, in full.
    /// </summary>
    public class DisplayLogViewModel : ViewModel
    {
        public DisplayLogViewModel()
        {
            // Runs when this screen is opened from DisplayLogsViewModel, whose SelectedLog is set
            // just before it starts this view.
            AddInitiator<DisplayLogsViewModel>(vm => Log = vm.SelectedLog);
        }

        public ErrorLog Log { get; private set; }

        public override string ScreenTitle
        {
            get
            {
                return "Erreur";
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwLogDate")]
        public string Date
        {
            get
            {
                return "Date : " + Log.ErrorDt.ToString(DateFormat.ErrorLogSticky + " " + DateFormat.ErrorLogShort);
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwLogDevice")]
        public string Device
        {
            get
            {
                return "Appareil : " + Log.Device;
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwLogId")]
        public string Id
        {
            get
            {
                return "N° " + Log.Id;
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwLogPatient")]
        public string Patient
        {
            get
            {
                // A log with no patient shows "aucun" rather than an empty value.
                return "Patient : " + (Log.PatientId?.ToString() ?? "aucun");
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwLogMessage")]
        public string Message
        {
            get
            {
                return Log.ErrorMsg;
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwLogStackTrace")]
        public string StackTrace
        {
            get
            {
                return Log.StackTrace;
            }
        }
    }
}
