using System.Windows.Input;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The patients colleagues shared with the user that this device does not hold: the ones accepted come
    /// with their data.
    /// </summary>
    public class ImportSharePatientListViewModel : ImportPatientListViewModel
    {
        public override string ScreenTitle
        {
            get
            {
                return "Patients partagés avec moi";
            }
        }

        protected override string Route
        {
            get
            {
                return "Share/Received";
            }
        }

        protected override string NoPatientText
        {
            get
            {
                return "Aucun nouveau patient ne vous a été partagé.";
            }
        }

        [CommandBinding(UIComponentName = "fab")]
        public ICommand AcceptCommand
        {
            get
            {
                return BuildCommand(ImportPatients);
            }
        }
    }
}
