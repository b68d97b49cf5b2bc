/*
 * Lists the patients offered by a server route that the local database does not hold yet, and
 * imports the ones the user checks. The list is loaded on construction through Load, and
 * LoadPatients supplies its content. ImportPatients hands the checked ids to Pull; on any failure
 * it reloads the list, otherwise it closes the screen. Subclasses change only the route and the
 * empty-list text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The user's patients the server holds and this device does not (created on another device): the ones
    /// picked come with their data.
    /// </summary>
    public class ImportPatientListViewModel : CheckablePatientListViewModel
    {
        public ImportPatientListViewModel()
        {
            Load();
        }

        public override string ScreenTitle
        {
            get
            {
                return "Importer des patients";
            }
        }

        /// <summary>
        /// The server's route giving the patients offered.
        /// </summary>
        protected virtual string Route
        {
            get
            {
                return "Share/AccountPatients";
            }
        }

        /// <summary>
        /// The message when the server offers no patient.
        /// </summary>
        protected override string NoPatientText
        {
            get
            {
                return "Vous n'avez aucun patient à importer.";
            }
        }

        protected override async Task<List<Patient>> LoadPatients()
        {
            // The user's id is sent as the request's argument. The route decides which patients
            // come back.
            List<Patient> patients = (await Factory.RemoteManager.AlbuSoins.GetItem<List<Patient>>(Route, new { SettingsHelper.UserId })).Data;
            // Only the ids of local patients are read, on a worker thread through Task.Run.
            HashSet<Guid> held = await Task.Run(() => new HashSet<Guid>(Factory.DatabaseManager.Table<Patient>().Select(p => p.PatientId)));
            // Patients already held are dropped, then duplicates are reduced to the first of each
            // id. For example, a server list of A, B, A with B held locally gives just A.
            return patients.Where(p => !held.Contains(p.PatientId)).GroupBy(p => p.PatientId).Select(g => g.First()).ToList();
        }

        public async void ImportPatients()
        {
            Guid[] patientIds = SelectedPatientIds;
            // Nothing checked means nothing is pulled, and the screen stays open.
            if (patientIds.Length == 0)
            {
                ASUiHelper.ShowInfoDialog("Sélectionnez les patients à ajouter.");
                return;
            }
            // The return value is used as the number of patients that could not be fetched.
            int failed = await Pull(patientIds);
            if (failed > 0)
            {
                ASUiHelper.ShowErrorDialog($"{failed} patient(s) n'ont pas pu être récupérés du serveur. Réessayez plus tard.");
                // Reloading applies the local-id filter again, so any patient stored before the
                // failure leaves the list. The screen stays open for another try.
                Load();
                return;
            }
            // The singular message is used for exactly one patient.
            Factory.UIHelper.ShowInfoNotModal(patientIds.Length == 1 ? "1 patient ajouté." : $"{patientIds.Length} patients ajoutés.");
            Factory.Navigator.CloseView(this);
        }
    }
}
