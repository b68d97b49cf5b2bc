using System;
using System.Linq;
using System.Threading.Tasks;
using Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A screen from which patients are shared with colleagues.
    /// </summary>
    public abstract class ShareablePatientViewModel : ViewModel
    {
        /// <summary>
        /// The patients handed to the share screen.
        /// </summary>
        public Guid[] PatientIdsToShare { get; private set; }

        /// <summary>
        /// Opens the share screen with these patients; with syncDataBefore, their local changes are
        /// sent to the server first, so colleagues get them.
        /// </summary>
        protected async void SharePatients(Guid[] _patientIds, bool syncDataBefore)
        {
            PatientIdsToShare = _patientIds;
            if (syncDataBefore)
            {
                SyncResult failed = await Task.Run(() => _patientIds.Select(Push).FirstOrDefault(r => !r.IsSuccess));
                if (failed != null)
                {
                    Factory.LogManager.AddError(failed.Message);
                    ASUiHelper.ShowErrorDialog("Les changements du dossier n'ont pas pu être envoyés au serveur. Réessayez avant de partager.");
                    return;
                }
            }
            Factory.Navigator.StartView(eViewKind.SharePatient);
        }

        private static SyncResult Push(Guid _patientId)
        {
            SyncResult result = null;
            SynchronizerManager.New().TimelinePush(_patientId, r => result = r);
            return result;
        }
    }
}
