/*
 * The patient's card. The constructor creates an empty bound list and calls the partial
 * AddTimelineInitiator, which lets the timeline hand over its patient to Load. Load reads the
 * patient, sets the avatar and refills the list with section headers and detail rows. OnReload
 * repeats this for the same id and pushes the title again. EditPatient turns away the sample
 * patient and otherwise opens the form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using I18NPortable;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The patient's card: the details by section, and editing them.
    /// </summary>
    public partial class SeePatientViewModel : ViewModel
    {
        private Patient patient;
        private string avatarPath;

        public SeePatientViewModel()
        {
            Items = Factory.Binder.BuildReactiveList(new List<SeePatientItem>(), null);
            // If no part implements AddTimelineInitiator, C# drops this call and no initiator sets
            // the patient.
            AddTimelineInitiator();
        }

        /// <summary>
        /// The timeline hands its patient over (SeePatientViewModel.Timeline.cs, built with the timeline).
        /// </summary>
        partial void AddTimelineInitiator();

        public Guid PatientId { get; private set; }

        public override string ScreenTitle
        {
            get
            {
                // Null until Load has run, because patient is null before that.
                return patient?.GetFullName();
            }
        }

        public SeePatientBinding SeePatient
        {
            get
            {
                return Factory.Bindings.SeePatient;
            }
        }

        [ImageBinding(UIComponentName = "ivwSeePatientAvatar", Type = eImageSourceType.ValueDetermined, Way = eBindingWay.OneWay, Target = "PatientAvatarBig")]
        public string AvatarPath
        {
            get
            {
                return avatarPath;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref avatarPath, value);
            }
        }

        [ListBinding(UIComponentName = "rvPatient")]
        public AppReactiveList<SeePatientItem> Items { get; }

        private void Load(Guid _patientId)
        {
            PatientId = _patientId;
            patient = Factory.DatabaseManager.Find<Patient>(PatientId);
            AvatarPath = patient.GetAvatar(false);
            // The list is cleared and refilled in place because Items has no setter and the view
            // stays bound to this same list.
            Items.Clear();
            Items.AddRange(BuildItems(patient));
        }

        /// <summary>
        /// Back from the form, the patient may have changed.
        /// </summary>
        internal override void OnReload()
        {
            Load(PatientId);
            // The title is set again because the patient's name may have been edited.
            Factory.UIHelper.SetScreenTitle(ScreenTitle);
        }

        public void EditPatient()
        {
            if (PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }
            Factory.Navigator.StartView(eViewKind.PatientForm);
        }

        private List<SeePatientItem> BuildItems(Patient _patient)
        {
            var items = new List<SeePatientItem>();
            // The date is written as dd/MM/yyyy with the age in brackets. A missing birth date
            // gives null, and AddSection then leaves the row out.
            string birthdate = _patient.DateNaissance == null ? null : $"{_patient.DateNaissance.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)} ({_patient.GetAge()})";
            // Postal code and city share one line, trimmed so that either one alone has no stray
            // space. Blank lines are skipped and the rest are joined with newlines.
            string address = string.Join("\n", new[] { _patient.Adresse, _patient.ComplementAdresse, $"{_patient.CodePostal} {_patient.Ville}".Trim() }.Where(l => !string.IsNullOrWhiteSpace(l)));
            // CabinetIds holds comma-separated GUIDs. Null gives no ids, empty pieces are skipped,
            // and Guid.Parse throws on any piece that is not a GUID.
            var cabinetIds = (_patient.CabinetIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList();
            // Every practice is read and then filtered in memory. Ids with no matching practice
            // are ignored, and the names are sorted and joined with commas.
            string cabinets = string.Join(", ", Factory.DatabaseManager.Table<Cabinet>().ToList().Where(c => cabinetIds.Contains(c.CabinetId)).Select(c => c.Nom).OrderBy(n => n));
            AddSection(items, "Identité", (birthdate, "Date de naissance", "ic_info"), (_patient.NumeroSecu, "Numéro de sécurité sociale", "ic_info"));
            AddSection(items, "Coordonnées", (address, "Adresse", "ic_address"), (_patient.TelPortable, "Téléphone portable", "ic_phone"),
                (_patient.TelFixe, "Téléphone fixe", "ic_phone"), (_patient.TelProche, "Téléphone d'un proche", "ic_phone"), (_patient.TelMedecin, "Téléphone du médecin", "ic_phone"));
            AddSection(items, "Dossier médical", (_patient.Antecedents, "Antécédents", "ic_info"), (_patient.HistoireMaladie, "Histoire de la maladie", "ic_info"));
            // The practices row has no label, so its ShowDetails is false and only the names show.
            AddSection(items, "Cabinets", (cabinets, null, "ic_info"));
            return items;
        }

        /// <summary>
        /// A section with its filled rows (a value above its label); none when none is filled.
        /// </summary>
        private static void AddSection(List<SeePatientItem> _items, string _title, params (string Text, string Label, string Icon)[] _rows)
        {
            var filled = _rows.Where(r => !string.IsNullOrWhiteSpace(r.Text)).ToList();
            if (filled.Count > 0)
            {
                _items.Add(new SeePatientItem { IsSection = true, CellTitle = _title });
                // ShowDetails follows whether a label was given, so only label-less rows show
                // their value alone.
                _items.AddRange(filled.Select(r => new SeePatientItem { CellTitle = r.Text, DetailText = r.Label, ShowDetails = r.Label != null, IconPath = r.Icon }));
            }
        }
    }

    /// <summary>
    /// A row of the patient's card: a section's title, or a detail with its label and icon.
    /// </summary>
    public class SeePatientItem
    {
        public bool IsSection { get; set; }
        public string CellTitle { get; set; }
        public bool ShowDetails { get; set; }
        public string DetailText { get; set; }
        public string IconPath { get; set; }
    }
}
