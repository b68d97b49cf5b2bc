/*
 * Edits one patient record held in memory and writes it to the database on save. The patient
 * starts as a new record with a fresh Guid, and an initiator from the patients list or the patient
 * card replaces it with the stored patient and its values. Pickers opened from the form for the
 * date, photo and practices hand their choice back through OnResult, and LocateMe fills the
 * address from the device position. SavePatient validates the name and birth date, copies the
 * fields onto the patient, then inserts or updates it. It pushes the record in the background when
 * the network version is active and closes the form, opening the timeline first for a new patient.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Locations;
using I18NPortable;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Creates or edits a patient; once saved, a new patient's timeline opens.
    /// </summary>
    public class PatientFormViewModel : ViewModel
    {
        /// <summary>
        /// Used both to display and to parse, always with the invariant culture, so 5 March 1950 is
        /// "05/03/1950" whatever the device language.
        /// </summary>
        private const string BirthdateFormat = "dd/MM/yyyy";

        /// <summary>
        /// A new patient has its id from construction; Load replaces the whole object when an
        /// existing patient is edited.
        /// </summary>
        private Patient patient = new Patient { PatientId = Guid.NewGuid() };
        private string lastname, firstname, birthdate, socialSecurityNumber, cellPhone, homePhone, relativePhone, doctorPhone;
        private string street, complement, zipCode, city, antecedents, diseaseHistory;
        /// <summary>
        /// Ids of the chosen practices, stored on the patient as one comma-separated string.
        /// </summary>
        private List<Guid> cabinetIds = new List<Guid>();

        public PatientFormViewModel()
        {
            // Load returns early on a null id, which leaves the form on a new patient.
            AddInitiator<PatientsListViewModel>(vm => Load(vm.EditedPatientId));
            AddInitiator<SeePatientViewModel>(vm => Load(vm.PatientId));
            // Evaluated once when the form is built, so practices added while it is open do not
            // reveal the section.
            ShowCabinets = Factory.DatabaseManager.Table<Cabinet>().Count() > 0;
        }

        /// <summary>
        /// Starts true and turns false only when Load finds an id. It chooses the title, Insert
        /// versus UpdateChanged, and whether the timeline opens after saving.
        /// </summary>
        public bool IsNewPatient { get; private set; } = true;

        /// <summary>
        /// Set only near the end of a successful save; before that it is Guid.Empty.
        /// </summary>
        public Guid SavedPatientId { get; private set; }

        public override string ScreenTitle
        {
            get
            {
                return IsNewPatient ? "Nouveau patient" : "editPatient".Translate();
            }
        }

        [TWPropertyBinding(UIComponentName = "edtLastname")]
        public string Lastname
        {
            get
            {
                return lastname;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref lastname, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtFirstname")]
        public string Firstname
        {
            get
            {
                return firstname;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref firstname, value);
            }
        }

        /// <summary>
        /// dd/MM/yyyy.
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtBirthdate")]
        public string Birthdate
        {
            get
            {
                return birthdate;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref birthdate, value);
            }
        }

        [CommandBinding(UIComponentName = "ivBirthdate")]
        public ICommand BirthdateCommand
        {
            get
            {
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.DateTimePicker));
            }
        }

        [TWPropertyBinding(UIComponentName = "edtSocialSecurityNumber")]
        public string SocialSecurityNumber
        {
            get
            {
                return socialSecurityNumber;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref socialSecurityNumber, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtCellPhone")]
        public string CellPhone
        {
            get
            {
                return cellPhone;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref cellPhone, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtHomePhone")]
        public string HomePhone
        {
            get
            {
                return homePhone;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref homePhone, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtRelativePhone")]
        public string RelativePhone
        {
            get
            {
                return relativePhone;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref relativePhone, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtDoctorPhone")]
        public string DoctorPhone
        {
            get
            {
                return doctorPhone;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref doctorPhone, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtStreet")]
        public string Street
        {
            get
            {
                return street;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref street, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtComplement")]
        public string Complement
        {
            get
            {
                return complement;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref complement, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtZipCode")]
        public string ZipCode
        {
            get
            {
                return zipCode;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref zipCode, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtCity")]
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref city, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtAntecedents")]
        public string Antecedents
        {
            get
            {
                return antecedents;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref antecedents, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtDiseaseHistory")]
        public string DiseaseHistory
        {
            get
            {
                return diseaseHistory;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref diseaseHistory, value);
            }
        }

        [CommandBinding(UIComponentName = "btLocateMe")]
        public ICommand LocateMeCommand
        {
            get
            {
                return BuildCommand(LocateMe);
            }
        }

        [ImageBinding(UIComponentName = "ivwPhoto", Type = eImageSourceType.ValueDetermined, Way = eBindingWay.OneWay, Target = "PatientAvatarBig")]
        public string PhotoPath
        {
            get
            {
                // Read from the patient on each access; OnResult raises this name after a new
                // photo is stored.
                return patient.GetAvatar(false);
            }
        }

        [CommandBinding(UIComponentName = "flPhoto")]
        public ICommand PhotoCommand
        {
            get
            {
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.PhotoPicker));
            }
        }

        /// <summary>
        /// Practices are offered when the user has some.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "llCabinetsContainer", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowCabinets { get; }

        [OWPropertyBinding(UIComponentName = "edtCabinets")]
        public string CabinetsText
        {
            get
            {
                // Reads every practice, keeps those whose id is selected and joins their names
                // sorted. For example, selected "Nord" and "Centre" give "Centre, Nord". An id
                // with no matching practice adds nothing.
                return string.Join(", ", Factory.DatabaseManager.Table<Cabinet>().ToList().Where(c => cabinetIds.Contains(c.CabinetId)).Select(c => c.Nom).OrderBy(n => n));
            }
        }

        [CommandBinding(UIComponentName = "ivSelectionCabinet")]
        public ICommand CabinetsCommand
        {
            get
            {
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.SelectCabinet));
            }
        }

        /// <summary>
        /// Exposes the current selection; the list behind it is replaced whole when the practice
        /// picker returns.
        /// </summary>
        public IReadOnlyList<Guid> CabinetIds
        {
            get
            {
                return cabinetIds;
            }
        }

        private void Load(Guid? _patientId)
        {
            // No id means a new patient: the Guid from the field initialiser and IsNewPatient stay
            // as they are.
            if (_patientId == null)
            {
                return;
            }
            // The patient object itself is replaced, so SavePatient later writes onto the instance
            // found here.
            patient = Factory.DatabaseManager.Find<Patient>(_patientId.Value);
            // The fields below are written directly, without change notifications.
            IsNewPatient = false;
            lastname = patient.Nom;
            firstname = patient.Prenom;
            // A missing birth date stays null, leaving the field empty.
            birthdate = patient.DateNaissance?.ToString(BirthdateFormat, CultureInfo.InvariantCulture);
            socialSecurityNumber = patient.NumeroSecu;
            cellPhone = patient.TelPortable;
            homePhone = patient.TelFixe;
            relativePhone = patient.TelProche;
            doctorPhone = patient.TelMedecin;
            street = patient.Adresse;
            complement = patient.ComplementAdresse;
            zipCode = patient.CodePostal;
            city = patient.Ville;
            antecedents = patient.Antecedents;
            diseaseHistory = patient.HistoireMaladie;
            // A null or empty stored string gives an empty list because empty entries are dropped;
            // each remaining entry must parse as a Guid.
            cabinetIds = (patient.CabinetIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList();
        }

        public override void OnResult(object _vm)
        {
            // The type of the returning view model decides which part of the form changed.
            if (_vm is SelectCabinetViewModel cabinets)
            {
                // The new selection replaces the earlier one, and the text is refreshed by hand
                // because cabinetIds is a plain field.
                cabinetIds = cabinets.SelectedCabinetIds.ToList();
                this.RaisePropertyChanged(nameof(CabinetsText));
            }
            else if (_vm is PhotoPickerViewModel picker && picker.SelectedPhotoPath != null)
            {
                // A picker that returns no path leaves the current photo; a chosen path is set on
                // the patient now but only reaches the database through SavePatient.
                patient.Photo = picker.SelectedPhotoPath;
                this.RaisePropertyChanged(nameof(PhotoPath));
            }
            else if (_vm is DateTimePickerViewModel datePicker)
            {
                // Set through the property so the bound field updates, formatted the same way as a
                // typed date.
                Birthdate = datePicker.CurrentDateTime.ToString(BirthdateFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Fills the address with the one found at the device's position.
        /// </summary>
        private async void LocateMe()
        {
            // Only the last known position is used; no new fix is requested here.
            Location location = ASDeviceManager.GetLastKnownLocation();
            if (location == null)
            {
                Factory.UIHelper.ShowError("Votre position est inconnue : activez la localisation de l'appareil.");
                return;
            }
            // At most one address is requested, and an empty result becomes null through
            // FirstOrDefault.
            Address address = (await new Geocoder(Application.Context).GetFromLocationAsync(location.Latitude, location.Longitude, 1)).FirstOrDefault();
            if (address == null)
            {
                Factory.UIHelper.ShowError("Aucune adresse n'a été trouvée à votre position.");
                return;
            }
            // Coordinates are kept on the patient only when an address was found, and they reach
            // the database only through SavePatient.
            patient.Latitude = location.Latitude;
            patient.Longitude = location.Longitude;
            // A null house number interpolates as empty, so a street "Rue X" with no number gives
            // " Rue X", trimmed to "Rue X".
            Street = $"{address.SubThoroughfare} {address.Thoroughfare}".Trim();
            // These setters notify the view, unlike the direct field writes in Load.
            ZipCode = address.PostalCode;
            City = address.Locality;
        }

        public void SavePatient()
        {
            // The last name is the only required field.
            if (string.IsNullOrWhiteSpace(Lastname))
            {
                Factory.UIHelper.ShowError("Saisissez le nom du patient.");
                return;
            }
            DateTime parsedBirthdate = default;
            // A blank birth date is allowed. A filled one must match dd/MM/yyyy exactly after
            // trimming and must not be after today, so "31/02/2000" or any future date is
            // rejected.
            if (!string.IsNullOrWhiteSpace(Birthdate) && (!DateTime.TryParseExact(Birthdate.Trim(), BirthdateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedBirthdate) || parsedBirthdate > DateTime.Today))
            {
                Factory.UIHelper.ShowError("La date de naissance doit être une date passée, au format jj/mm/aaaa.");
                return;
            }
            patient.Nom = Lastname.Trim();
            patient.Prenom = Firstname?.Trim();
            // parsedBirthdate is read only when the text is not blank, and in that case the check
            // above has already parsed it.
            patient.DateNaissance = string.IsNullOrWhiteSpace(Birthdate) ? (DateTime?)null : parsedBirthdate;
            patient.NumeroSecu = SocialSecurityNumber;
            patient.TelPortable = CellPhone;
            patient.TelFixe = HomePhone;
            patient.TelProche = RelativePhone;
            patient.TelMedecin = DoctorPhone;
            patient.Adresse = Street;
            patient.ComplementAdresse = Complement;
            patient.CodePostal = ZipCode;
            patient.Ville = City;
            patient.Antecedents = Antecedents;
            patient.HistoireMaladie = DiseaseHistory;
            // An empty selection stores "", which Load reads back as an empty list.
            patient.CabinetIds = string.Join(",", cabinetIds);
            // Keep runs with the patient's id on every save that has a photo, and no photo stays
            // null.
            patient.Photo = patient.Photo == null ? null : PhotoFiles.Keep(patient.Photo, patient.PatientId);
            if (IsNewPatient)
            {
                Factory.DatabaseManager.Insert(patient);
            }
            else
            {
                Factory.DatabaseManager.UpdateChanged(patient);
            }
            // Set before the push so the callback logs against this id.
            SavedPatientId = patient.PatientId;
            // With the network version the card is pushed at once, as the timeline pushes an entry's change.
            if (SettingsHelper.HasNetworkVersion)
            {
                // The task is not awaited: the form goes on and closes without waiting, and a
                // message from the push is only logged, never shown.
                Task.Run(() => SynchronizerManager.New().TimelinePush(SavedPatientId, pushResult =>
                {
                    if (!string.IsNullOrEmpty(pushResult.Message))
                    {
                        Factory.LogManager.AddError(pushResult.Message, patientId: SavedPatientId);
                    }
                }));
            }
            // The timeline is started before this view is closed.
            if (IsNewPatient)
            {
                Factory.Navigator.StartView(eViewKind.Timeline);
            }
            Factory.Navigator.CloseView(this);
        }
    }
}
