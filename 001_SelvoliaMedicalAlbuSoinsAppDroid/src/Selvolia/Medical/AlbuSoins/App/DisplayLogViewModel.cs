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
            AddInitiator<DisplayLogsViewModel>(vm => Log = vm.SelectedLog);
        }

        public ErrorLog Log { get; private set; }

        public override string ScreenTitle => "Erreur";

        [OWPropertyBinding(UIComponentName = "tvwLogDate")]
        public string Date => "Date : " + Log.ErrorDt.ToString(DateFormat.ErrorLogSticky + " " + DateFormat.ErrorLogShort);

        [OWPropertyBinding(UIComponentName = "tvwLogDevice")]
        public string Device => "Appareil : " + Log.Device;

        [OWPropertyBinding(UIComponentName = "tvwLogId")]
        public string Id => "N° " + Log.Id;

        [OWPropertyBinding(UIComponentName = "tvwLogPatient")]
        public string Patient => "Patient : " + (Log.PatientId?.ToString() ?? "aucun");

        [OWPropertyBinding(UIComponentName = "tvwLogMessage")]
        public string Message => Log.ErrorMsg;

        [OWPropertyBinding(UIComponentName = "tvwLogStackTrace")]
        public string StackTrace => Log.StackTrace;
    }
}
