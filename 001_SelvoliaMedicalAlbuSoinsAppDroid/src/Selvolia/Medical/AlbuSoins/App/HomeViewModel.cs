using System;
using System.Windows.Input;
using ReactiveUI;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The home screen: the patients, sharing and settings, the network version's panel and the
    /// shortcut to the near patient.
    /// </summary>
    public class HomeViewModel : ViewModel
    {
        private Guid? nearPatientId;

        public HomeViewModel()
        {
            AddInitiator<LoginViewModel>(vm =>
            {
                // The link goes on with the user, and is handled once.
                DeepLinkUri = vm.DeepLinkUri;
                vm.DeepLinkUri = null;
            });
        }

        public string DeepLinkUri { get; set; }

        /// <summary>
        /// The patient the shortcut opens (in the timeline); none shows no shortcut.
        /// </summary>
        public Guid? NearPatientId
        {
            get => nearPatientId;
            set
            {
                this.RaiseAndSetIfChanged(ref nearPatientId, value);
                this.RaisePropertyChanged(nameof(ShowNearPatient));
            }
        }

        [OWPropertyBinding(UIComponentName = "flHomePatient", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowNearPatient => NearPatientId.HasValue;

        [CommandBinding(UIComponentName = "btFlHomePatient")]
        public ICommand NearPatientCommand => BuildCommand(() => Factory.Navigator.StartView(eViewKind.Timeline));

        [CommandBinding(UIComponentName = "btPatients")]
        public ICommand PatientsCommand => BuildCommand(() => Factory.Navigator.StartView(eViewKind.PatientsList));

        [CommandBinding(UIComponentName = "btSettings")]
        public ICommand SettingsCommand => BuildCommand(() => Factory.UIHelper.ShowSelectionDialog("Paramètres", new[] { "Version réseau", "Journal des erreurs" },
            i => Factory.Navigator.StartView(i == 0 ? eViewKind.NetworkVersion : eViewKind.DisplayLogs)));

        [CommandBinding(UIComponentName = "btShare")]
        public ICommand ShareCommand => BuildCommand(() =>
        {
            if (Factory.InAppManager.ShowAlbuSoinsReseauPopupIfNeeded())
            {
                Factory.Navigator.StartView(eViewKind.SharePatient);
            }
        });

        /// <summary>
        /// The panel offering the network version, while it is not bought.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "flHomeInfos", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowInfos => !SettingsHelper.HasNetworkVersion;

        [OWPropertyBinding(UIComponentName = "tvHomeInfos")]
        public string Infos => "Découvrez la version réseau : partagez vos patients avec les autres intervenants.";

        [CommandBinding(UIComponentName = "btFlHomeInfos")]
        public ICommand InfosCommand => BuildCommand(() => Factory.Navigator.StartView(eViewKind.NetworkVersion));

        /// <summary>
        /// Without the network version, offers it; true when the offer was shown.
        /// </summary>
        public bool ShowAlbuSoinsReseauPromIfNeeded()
        {
            if (SettingsHelper.HasNetworkVersion)
            {
                return false;
            }
            Factory.InAppManager.ShowAlbuSoinsReseauPopup("Passez à la version réseau : synchronisez vos dossiers et partagez-les avec les autres intervenants de vos patients.");
            return true;
        }

        /// <summary>
        /// Presents the routines, once.
        /// </summary>
        public void ShowSequencesPromIfNeeded()
        {
            if (GlobalConsts.DisableSequence || SettingsHelper.SequencesPromShowed)
            {
                return;
            }
            SettingsHelper.SequencesPromShowed = true;
            ASUiHelper.ShowInfoDialog("Nouveau : les routines. Dans la timeline d'un patient, sélectionnez les éléments de votre passage pour les enregistrer en routine et les refaire en un geste.");
        }

        /// <summary>
        /// Back from another screen, the network version may have been bought.
        /// </summary>
        internal override void OnReload()
        {
            this.RaisePropertyChanged(nameof(ShowInfos));
        }
    }
}
