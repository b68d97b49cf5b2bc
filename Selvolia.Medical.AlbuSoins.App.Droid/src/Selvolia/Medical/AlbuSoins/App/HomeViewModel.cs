/*
 * Drives the home screen, whose properties and commands are tied to its views by the names in
 * their binding attributes. Most commands open another screen through the navigator, but sharing
 * and receiving patients pass through the network version's gate, which shows the offer instead
 * when the version is not owned. On construction and on every reload, the nearest non-deleted
 * patient with coordinates, within NearDistance of the device's last known position, fills the
 * shortcut's name, avatar and id. The two promotion methods each show their message at most once
 * and record that in the settings.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Locations;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The home screen: the patients, sharing and settings, the network version's panel and the
    /// shortcut to the near patient.
    /// </summary>
    public class HomeViewModel : ViewModel
    {
        /// <summary>
        /// A patient is near within this many metres of the device.
        /// </summary>
        private const double NearDistance = 200;

        private Guid? nearPatientId;
        private string nearPatientName;
        private string nearPatientAvatar;

        public HomeViewModel()
        {
            AddInitiator<LoginViewModel>(vm =>
            {
                // The link goes on with the user, and is handled once.
                DeepLinkUri = vm.DeepLinkUri;
                vm.DeepLinkUri = null;
            });
            // The shortcut is computed as soon as the view model exists; OnReload computes it
            // again later.
            FindNearPatient();
        }

        public string DeepLinkUri { get; set; }

        /// <summary>
        /// The patient the shortcut opens (in the timeline); none shows no shortcut.
        /// </summary>
        public Guid? NearPatientId
        {
            get
            {
                return nearPatientId;
            }
            set
            {
                // RaiseAndSetIfChanged raises only on a real change, but ShowNearPatient has no
                // setter of its own. It is derived from this id, so it is raised on every set.
                this.RaiseAndSetIfChanged(ref nearPatientId, value);
                this.RaisePropertyChanged(nameof(ShowNearPatient));
            }
        }

        [OWPropertyBinding(UIComponentName = "flHomePatient", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowNearPatient
        {
            get
            {
                return NearPatientId.HasValue;
            }
        }

        [OWPropertyBinding(UIComponentName = "tvPatientName")]
        public string NearPatientName
        {
            get
            {
                return nearPatientName;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref nearPatientName, value);
            }
        }

        [ImageBinding(UIComponentName = "ivAvatar", Type = eImageSourceType.ValueDetermined, Way = eBindingWay.OneWay, Target = "PatientAvatarSmall")]
        public string NearPatientAvatar
        {
            get
            {
                return nearPatientAvatar;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref nearPatientAvatar, value);
            }
        }

        [CommandBinding(UIComponentName = "btFlHomePatient")]
        public ICommand NearPatientCommand
        {
            get
            {
                // The getter calls BuildCommand on each read, so every read yields a new command.
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.Timeline));
            }
        }

        [CommandBinding(UIComponentName = "btPatients")]
        public ICommand PatientsCommand
        {
            get
            {
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.PatientsList));
            }
        }

        [CommandBinding(UIComponentName = "btSettings")]
        public ICommand SettingsCommand
        {
            get
            {
                // The labels and the screen array below must keep the same order: 0 network
                // version, 1 error log, 2 receive patients.
                return BuildCommand(() => Factory.UIHelper.ShowSelectionDialog("Paramètres", new[] { "Version réseau", "Journal des erreurs", "Recevoir des patients" }, i =>
                {
                    // Indexes 0 and 1 always open their screen. For 2 without the network version,
                    // the gate shows the offer and returns false, so nothing opens.
                    if (i < 2 || Factory.InAppManager.ShowAlbuSoinsReseauPopupIfNeeded())
                    {
                        Factory.Navigator.StartView(new[] { eViewKind.NetworkVersion, eViewKind.DisplayLogs, eViewKind.ShareReceivePatient }[i]);
                    }
                }));
            }
        }

        [CommandBinding(UIComponentName = "btShare")]
        public ICommand ShareCommand
        {
            get
            {
                return BuildCommand(() =>
                {
                    if (Factory.InAppManager.ShowAlbuSoinsReseauPopupIfNeeded())
                    {
                        Factory.Navigator.StartView(eViewKind.SharePatient);
                    }
                });
            }
        }

        /// <summary>
        /// The panel offering the network version, while it is not bought.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "flHomeInfos", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowInfos
        {
            get
            {
                // This property has no setter, so OnReload raises it again after a purchase may
                // have changed the flag.
                return !SettingsHelper.HasNetworkVersion;
            }
        }

        [OWPropertyBinding(UIComponentName = "tvHomeInfos")]
        public string Infos
        {
            get
            {
                return "Découvrez la version réseau : partagez vos patients avec les autres intervenants.";
            }
        }

        [CommandBinding(UIComponentName = "btFlHomeInfos")]
        public ICommand InfosCommand
        {
            get
            {
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.NetworkVersion));
            }
        }

        /// <summary>
        /// Without the network version, offers it, once; true when the offer was shown.
        /// </summary>
        public bool ShowAlbuSoinsReseauPromIfNeeded()
        {
            // The method returns false when the version is owned or the offer was already shown
            // once.
            if (SettingsHelper.HasNetworkVersion || SettingsHelper.AlbuSoinsReseauPromShowed)
            {
                return false;
            }
            // The flag is recorded before the popup, so the offer counts as shown even when it is
            // dismissed with "Plus tard".
            SettingsHelper.AlbuSoinsReseauPromShowed = true;
            Factory.InAppManager.ShowAlbuSoinsReseauPopup("Passez à la version réseau : synchronisez vos dossiers et partagez-les avec les autres intervenants de vos patients.");
            return true;
        }

        /// <summary>
        /// Presents the routines, once.
        /// </summary>
        public void ShowSequencesPromIfNeeded()
        {
            // While routines are disabled, no message is shown and the flag is left unset.
            if (GlobalConsts.DisableSequence || SettingsHelper.SequencesPromShowed)
            {
                return;
            }
            SettingsHelper.SequencesPromShowed = true;
            ASUiHelper.ShowInfoDialog("Nouveau : les routines. Dans la timeline d'un patient, sélectionnez les éléments de votre passage pour les enregistrer en routine et les refaire en un geste.");
        }

        /// <summary>
        /// The located patient closest to the device's last known position, within NearDistance.
        /// </summary>
        private void FindNearPatient()
        {
            // A null location leaves near null, which clears the name, avatar and id and hides the
            // shortcut.
            Location location = ASDeviceManager.GetLastKnownLocation();
            // The coordinate and status filter runs in the table query. ToList brings the rows
            // into memory so that Distance, a C# method, can score each one. The closest row
            // within range wins.
            Patient near = location == null ? null : Factory.DatabaseManager.Table<Patient>().Where(p => p.Latitude != null && p.Longitude != null && p.SyncStatus != eSyncStatus.Deleted).ToList()
                .Select(p => new { Patient = p, Distance = Distance(location, p.Latitude.Value, p.Longitude.Value) }).Where(d => d.Distance <= NearDistance)
                .OrderBy(d => d.Distance).FirstOrDefault()?.Patient;
            NearPatientName = near?.GetFullName();
            NearPatientAvatar = near?.GetAvatar(false);
            // The id is set last so that, when the shortcut becomes visible, its name and avatar
            // are already filled.
            NearPatientId = near?.PatientId;
        }

        /// <summary>
        /// In metres, on a plane tangent to the earth (fine at a few kilometres).
        /// </summary>
        private static double Distance(Location _from, double _latitude, double _longitude)
        {
            // y is the latitude difference in radians, so 0.001° gives about 1.745e-5 rad.
            double radians = Math.PI / 180, y = (_latitude - _from.Latitude) * radians;
            // The longitude difference is scaled by the cosine of the mean latitude, because
            // meridians converge toward the poles.
            double x = (_longitude - _from.Longitude) * radians * Math.Cos((_latitude + _from.Latitude) / 2 * radians);
            // The result is multiplied by the earth's mean radius in metres. For example, 1.745e-5
            // × 6371000 ≈ 111 m, which lies within the 200 m of NearDistance.
            return Math.Sqrt(x * x + y * y) * 6371000;
        }

        /// <summary>
        /// Back from another screen, the network version may have been bought, the patients or the position changed.
        /// </summary>
        internal override void OnReload()
        {
            // Raising ShowInfos shows or hides the offer panel, and the near-patient lookup is
            // then repeated in full.
            this.RaisePropertyChanged(nameof(ShowInfos));
            FindNearPatient();
        }
    }
}
