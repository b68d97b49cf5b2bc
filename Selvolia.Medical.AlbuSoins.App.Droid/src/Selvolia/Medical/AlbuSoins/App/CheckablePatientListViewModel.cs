/*
 * Keeps a loaded, name-sorted list of patients and rebuilds the shown rows from it on every load
 * or search change, ticking each row from a set of selected ids. The selection lives in that set
 * rather than in the rows, so a patient ticked before a search stays ticked after it. Taps,
 * select-all and Select(Guid) all write to the set, and SelectedPatientIds reads it back in list
 * order. Show ends by refreshing the bound flags and texts and clearing Loading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Picks patients in a list: a tap selects or unselects one, select all, search by name; the selection
    /// outlives the search.
    /// </summary>
    public abstract class CheckablePatientListViewModel : ViewModel
    {
        /// <summary>
        /// Ids of ticked patients; it outlives Patients.Clear in Show, which is what keeps ticks
        /// across searches, and it may hold ids that are not in the loaded list.
        /// </summary>
        private readonly HashSet<Guid> selected = new HashSet<Guid>();
        private List<Patient> patients = new List<Patient>();
        private string searchString;
        private bool loading = true;
        private bool showEmptyPlaceHolder;
        private string emptyText;

        protected CheckablePatientListViewModel()
        {
            // A tap on a row calls Toggle with that row's item.
            Patients = Factory.Binder.BuildReactiveList(new List<CheckablePatientListItem>(), Toggle);
        }

        [ListBinding(UIComponentName = "rvPatient")]
        public AppReactiveList<CheckablePatientListItem> Patients { get; }

        protected Guid[] SelectedPatientIds
        {
            get
            {
                // Filters the loaded list instead of returning the set, so ids of patients that
                // were not loaded are left out and the order follows the name sort.
                return patients.Where(p => selected.Contains(p.PatientId)).Select(p => p.PatientId).ToArray();
            }
        }

        /// <summary>
        /// A search found no patient.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "vEmptySearchPlaceHolder", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowEmptySearchPlaceHolder
        {
            get
            {
                // Needs both an empty result and a non-blank search; an empty list with no search
                // is the plain empty case instead.
                return Patients.Count == 0 && !string.IsNullOrWhiteSpace(searchString);
            }
        }

        /// <summary>
        /// The message when the list holds no patient, before any search.
        /// </summary>
        protected abstract string NoPatientText { get; }

        [OWPropertyBinding(UIComponentName = "pbLoading", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool Loading
        {
            get
            {
                return loading;
            }
            protected set
            {
                this.RaiseAndSetIfChanged(ref loading, value);
            }
        }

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

        [OWPropertyBinding(UIComponentName = "vEmptyPlaceHolderMessage")]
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

        public string CheckAllText
        {
            get
            {
                // An empty list reads "Tout sélectionner", and CheckAllClick then changes nothing.
                return Patients.Count > 0 && Patients.All(i => i.Selected) ? "Tout désélectionner" : "Tout sélectionner";
            }
        }

        public string SearchString
        {
            get
            {
                return searchString;
            }
            set
            {
                searchString = value;
                // Each change rebuilds the rows from the loaded list at once.
                Show();
            }
        }

        /// <summary>
        /// The patients the list offers.
        /// </summary>
        protected abstract Task<List<Patient>> LoadPatients();

        /// <summary>
        /// Selects the patients shown, or unselects them when all are.
        /// </summary>
        public void CheckAllClick()
        {
            // Ticks all when at least one shown row is unticked, else unticks all; only shown rows
            // change, so ticks on rows hidden by the search are kept.
            bool select = Patients.Any(i => !i.Selected);
            foreach (CheckablePatientListItem item in Patients)
            {
                Select(item, select);
            }
            Patients.UpdateAllItemsData();
            this.RaisePropertyChanged(nameof(CheckAllText));
        }

        protected void Select(Guid _patientId)
        {
            // Only records the id: rows that Show builds afterwards come out ticked, while rows
            // already shown keep their state until the next Show.
            selected.Add(_patientId);
        }

        protected async void Load()
        {
            try
            {
                // On failure the previous list (empty at first) is kept and Show still runs, so
                // Loading is cleared and the empty placeholder appears.
                patients = (await LoadPatients()).OrderBy(p => p.GetFullName()).ToList();
            }
            catch (Exception ex)
            {
                ASUiHelper.ShowRemoteError(ex);
            }
            Show();
        }

        private void Show()
        {
            string search = searchString?.Trim();
            Patients.Clear();
            // Invariant, case-insensitive and accent-insensitive substring match, so "helene"
            // finds "Hélène".
            Patients.AddRange(patients.Where(p => string.IsNullOrEmpty(search) || CultureInfo.InvariantCulture.CompareInfo.IndexOf(p.GetFullName(), search, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) >= 0)
                .Select(p => new CheckablePatientListItem(p, selected.Contains(p.PatientId))));
            OnShown(search);
        }

        /// <summary>
        /// The list now shows the patients found for that search.
        /// </summary>
        private void OnShown(string _search)
        {
            this.RaisePropertyChanged(nameof(CheckAllText));
            this.RaisePropertyChanged(nameof(ShowEmptySearchPlaceHolder));
            // The search is already trimmed, so typing " xyz " gives "Aucun patient ne correspond
            // à « xyz »."
            EmptyText = string.IsNullOrEmpty(_search) ? NoPatientText : $"Aucun patient ne correspond à « {_search} ».";
            ShowEmptyPlaceHolder = Patients.Count == 0;
            // Cleared after every Show, so the spinner stops after the first load whatever its
            // outcome.
            Loading = false;
        }

        private void Toggle(CheckablePatientListItem _item)
        {
            Select(_item, !_item.Selected);
            // Redraws only this row; CheckAllText is raised because the tap may leave every row
            // ticked, or no longer all of them.
            Patients.Refresh(_item);
            this.RaisePropertyChanged(nameof(CheckAllText));
        }

        private void Select(CheckablePatientListItem _item, bool _selected)
        {
            _item.Selected = _selected;
            if (_selected)
            {
                selected.Add(_item.Patient.PatientId);
            }
            else
            {
                selected.Remove(_item.Patient.PatientId);
            }
        }

        /// <summary>
        /// Brings these patients from the server with their data, through their timeline's pull; gives the
        /// number that failed.
        /// </summary>
        protected static async Task<int> Pull(Guid[] _patientIds)
        {
            int failed = 0;
            // Patients are pulled one at a time, each awaited before the next; a failure is logged
            // and counted but does not stop the rest.
            foreach (Guid patientId in _patientIds)
            {
                // Turns the callback-based TimelinePull into an awaitable task that completes with
                // the callback's result.
                var done = new TaskCompletionSource<TimelinePullResult>();
                SynchronizerManager.New().TimelinePull(patientId, done.SetResult, null);
                TimelinePullResult result = await done.Task;
                if (!result.IsSuccess)
                {
                    Factory.Singleton.LogManager.AddError(result.Message);
                    failed++;
                }
            }
            return failed;
        }
    }
}
