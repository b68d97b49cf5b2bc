/*
 * Base of the patient list tabs: each tab supplies its rows and its empty text, and this class
 * loads them, filters them by name and handles edit and delete. Parent must be set before any row
 * is tapped, edited or deleted, since each of these calls back into it. Loads run off the UI
 * thread, and a counter lets only the newest one fill the list.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using I18NPortable;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A tab of the patients list: its patients, found by name, with an empty placeholder.
    /// </summary>
    public abstract class PatientsFragmentViewModel : ViewModel
    {
        private bool showEmptyPlaceHolder;
        private bool loading;
        private string emptyText;
        /// <summary>
        /// Counts Load calls; each call keeps its own number to tell whether a newer call started
        /// meanwhile.
        /// </summary>
        private int loads;

        protected PatientsFragmentViewModel()
        {
            // Tapping a row opens that patient through Parent.
            Patients = Factory.Binder.BuildReactiveList(new List<PatientListItem>(), item => Parent.OpenPatient(item.Patient.PatientId));
        }

        internal PatientsListViewModel Parent { get; set; }

        [ListBinding(UIComponentName = "rvPatients")]
        public AppReactiveList<PatientListItem> Patients { get; }

        [OWPropertyBinding(UIComponentName = "vEmptyPlaceHolder", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowEmptyPlaceHolder
        {
            get
            {
                return showEmptyPlaceHolder;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref showEmptyPlaceHolder, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "vEmptyPlaceHolder")]
        public string EmptyText
        {
            get
            {
                return emptyText;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref emptyText, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "pbLoading", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool Loading
        {
            get
            {
                return loading;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref loading, value);
            }
        }

        public bool ShowBtEdit
        {
            get
            {
                return Factory.Bindings.SeePatient.ShowBtEdit;
            }
        }

        /// <summary>
        /// The placeholder's text when the tab has no patient at all.
        /// </summary>
        protected abstract string EmptyListText { get; }

        /// <summary>
        /// The tab's rows for the patients (not deleted) whose name holds the searched text.
        /// </summary>
        protected abstract List<PatientListItem> LoadItems(List<Patient> _patients);

        public void OnEditItem(PatientListItem _item)
        {
            // The sample patient cannot be edited or deleted; an info dialog is shown instead.
            if (_item.Patient.PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }
            Parent.EditPatient(_item.Patient.PatientId);
        }

        public void OnDeleteItem(PatientListItem _item)
        {
            if (_item.Patient.PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }
            Factory.UIHelper.ShowConfirmDeleteDialog("ce patient", () =>
            {
                // Runs only once the user confirms; the parent then reloads so the row disappears.
                Delete(_item.Patient);
                Parent.Load();
            }, null, "Son dossier sera supprimé de cet appareil.");
        }

        /// <summary>
        /// A patient the server never had goes with its timeline; one it has is marked for the
        /// synchronisation to delete.
        /// </summary>
        private void Delete(Patient _patient)
        {
            DatabaseManager db = Factory.DatabaseManager;
            // None means the server never received the patient, so its events and the patient
            // itself are removed in one transaction: both go, or neither does.
            if (_patient.SyncStatus == eSyncStatus.None)
            {
                db.RunInTransaction(() =>
                {
                    db.Execute("DELETE FROM Evenement WHERE PatientId = ?", _patient.PatientId);
                    db.Delete(_patient);
                });
            }
            else
            {
                // Otherwise the row stays in the database marked Deleted, and Load filters such
                // patients out.
                _patient.SyncStatus = eSyncStatus.Deleted;
                db.Update(_patient);
            }
        }

        /// <summary>
        /// Reads the tab's rows off the UI thread; a newer load wins over an older one still running.
        /// </summary>
        internal async Task Load(string _search)
        {
            // The number is taken before the await and compared after it.
            int load = ++loads;
            Loading = true;
            string search = _search?.Trim();
            // Deleted patients are excluded in the query, and the name filter then runs in memory.
            // Matching ignores case and accents, so "helene" matches "Hélène". An empty search
            // keeps every patient.
            List<PatientListItem> items = await Task.Run(() => LoadItems(Factory.DatabaseManager.Table<Patient>().Where(p => p.SyncStatus != eSyncStatus.Deleted).ToList()
                .Where(p => string.IsNullOrEmpty(search) || CultureInfo.InvariantCulture.CompareInfo.IndexOf(p.GetFullName(), search, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) >= 0).ToList()));
            // A newer Load started while this one ran, so this result is dropped and Loading is
            // left for the newer call to clear.
            if (load != loads)
            {
                return;
            }
            Patients.Clear();
            Patients.AddRange(items);
            // With a search the text names it, e.g. "Aucun patient ne correspond à « Dup ».";
            // without one the tab's own empty text shows.
            EmptyText = string.IsNullOrEmpty(search) ? EmptyListText : $"Aucun patient ne correspond à « {search} ».";
            ShowEmptyPlaceHolder = items.Count == 0;
            Loading = false;
        }
    }
}
