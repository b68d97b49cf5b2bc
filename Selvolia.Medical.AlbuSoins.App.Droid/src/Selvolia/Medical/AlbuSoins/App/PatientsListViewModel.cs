using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The patients, in two tabs (recent, all): search, open, create, import, edit and delete them.
    /// </summary>
    public class PatientsListViewModel : FragmentedViewModel
    {
        public const int TabRecents = 0;
        public const int TabAllPatients = 1;

        private string searchString;
        private bool showAllTab;
        private Action tabTutos;

        public override string ScreenTitle
        {
            get
            {
                return "Patients";
            }
        }

        /// <summary>
        /// The lists' content changed (the screen adapts its scrolling to the empty placeholder).
        /// </summary>
        public Action OnDataChanged { get; set; }

        public Action OnDataLoadFinished { get; set; }

        public string[] Titles { get; } = { "Récents", "Tous" };

        public int CurrentFragment { get; private set; }

        public PatientsListBinding PatientsList
        {
            get
            {
                return Factory.Bindings.PatientsList;
            }
        }

        /// <summary>
        /// The patient whose timeline opens.
        /// </summary>
        public Guid? SelectedPatientId { get; private set; }

        /// <summary>
        /// The patient the form edits; none creates one.
        /// </summary>
        public Guid? EditedPatientId { get; private set; }

        public string SearchString
        {
            get
            {
                return searchString;
            }
            set
            {
                searchString = value;
                Load();
            }
        }

        private IEnumerable<PatientsFragmentViewModel> FragmentViewModels
        {
            get
            {
                return new[] { TabRecents, TabAllPatients }.Select(t => (PatientsFragmentViewModel)GetFragmentViewModel(t));
            }
        }

        internal override void SetFragmentViewModels(IList<object> _viewModels)
        {
            base.SetFragmentViewModels(_viewModels);
            foreach (PatientsFragmentViewModel fragment in FragmentViewModels)
            {
                fragment.Parent = this;
            }
            Load();
        }

        internal async void Load()
        {
            await Task.WhenAll(FragmentViewModels.Select(f => f.Load(searchString)));
            OnDataChanged?.Invoke();
            OnDataLoadFinished?.Invoke();
        }

        internal override void OnReload()
        {
            Load();
        }

        /// <summary>
        /// A patient just created shows in the all-patients tab.
        /// </summary>
        public override void OnResult(object _vm)
        {
            showAllTab = _vm is PatientFormViewModel form && form.IsNewPatient && form.SavedPatientId != Guid.Empty;
        }

        /// <summary>
        /// The recent tab gives way to the all-patients one when it is empty or a patient was just created.
        /// </summary>
        public bool NeedSwitchToAllTab()
        {
            bool needSwitch = CurrentFragment == TabRecents && (showAllTab || ((PatientsFragmentViewModel)GetFragmentViewModel(TabRecents)).ShowEmptyPlaceHolder);
            showAllTab = false;
            return needSwitch;
        }

        public void OnSelectedTabChanged(int _position)
        {
            CurrentFragment = _position;
        }

        /// <summary>
        /// Import is offered with the network version (patients come from the server); without it,
        /// adding goes straight to the form.
        /// </summary>
        public bool NeedToShowPatientImport()
        {
            if (SettingsHelper.HasNetworkVersion)
            {
                return true;
            }
            PatientFormClicked();
            return false;
        }

        public void PatientFormClicked()
        {
            EditedPatientId = null;
            Factory.Navigator.StartView(eViewKind.PatientForm);
        }

        public void PatientImportClicked()
        {
            Factory.Navigator.StartView(eViewKind.ImportPatient);
        }

        internal void OpenPatient(Guid _patientId)
        {
            SelectedPatientId = _patientId;
            Factory.Navigator.StartView(eViewKind.Timeline);
        }

        internal void EditPatient(Guid _patientId)
        {
            EditedPatientId = _patientId;
            Factory.Navigator.StartView(eViewKind.PatientForm);
        }

        private bool TutoAddPending
        {
            get
            {
                return PatientsList.ShowBtAdd && SettingsHelper.LoginType != eAppCompteType.Aidant && !SettingsHelper.TutoPatientsAdd;
            }
        }

        public void ShowTutoPatientsAdd(Func<object> _addButton)
        {
            if (!PatientsList.ShowBtAdd)
            {
                return;
            }
            Factory.UIHelper.ShowTuto(_addButton(), "Nouveau patient", "Touchez le bouton + pour créer un patient.", () =>
            {
                SettingsHelper.TutoPatientsAdd = true;
                tabTutos?.Invoke();
                tabTutos = null;
            });
        }

        /// <summary>
        /// Runs the tabs' tutorial if it was never shown, after the add button's one when that is due.
        /// </summary>
        public void NeedShowTabTutos(Action _showTabTutos)
        {
            if (!PatientsList.ShowTabs || SettingsHelper.TutoPatientsTabs)
            {
                return;
            }
            if (TutoAddPending)
            {
                tabTutos = _showTabTutos;
            }
            else
            {
                _showTabTutos();
            }
        }

        public void ShowTabTutos(Func<object> _search, Func<object> _recentsTab, Func<object> _allTab, int _targetRadiusPx)
        {
            UIHelper ui = Factory.UIHelper;
            ui.ShowTuto(_search(), "Rechercher", "Touchez la loupe pour chercher un patient par son nom.", () =>
                ui.ShowTuto(_recentsTab(), "Récents", $"Les patients vus ces {RecentPatientsViewModel.RecentDays} derniers jours, par jour.", () =>
                    ui.ShowTuto(_allTab(), "Tous", "Tous vos patients, par ordre alphabétique.", () => SettingsHelper.TutoPatientsTabs = true)));
        }
    }
}
