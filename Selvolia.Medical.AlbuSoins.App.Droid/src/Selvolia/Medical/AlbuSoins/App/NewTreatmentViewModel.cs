/*
 * Holds the fields of one treatment being created or edited and writes them back to the database.
 * Which of two initiators runs decides the mode. Coming from SelectTreatmentViewModel starts a
 * fresh treatment for that patient. Coming from SeeTreatmentViewModel copies an existing one into
 * the fields. Text fields and the three time-of-day flags are bound properties, while the days of
 * the week live in one integer that the day commands toggle and the seven image paths read; Save
 * validates, copies everything back onto the same Traitement object and closes the view.
 */
using System;
using System.Windows.Input;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Creates a treatment of the patient, or edits the one seen: what, how much, at which times
    /// of day and on which days.
    /// </summary>
    public class NewTreatmentViewModel : ViewModel
    {
        /// <summary>
        /// The object Save writes into and persists; when editing it is the loaded treatment
        /// itself, so in this class its fields change only in Save.
        /// </summary>
        private Traitement traitement;
        /// <summary>
        /// Only the SelectTreatmentViewModel initiator sets this; it stays false for an edit and
        /// chooses both the screen title and Insert over UpdateChanged in Save.
        /// </summary>
        private bool isNew;
        private string name, dosage, quantity, forme, note;
        private bool morning, noon, evening;
        /// <summary>
        /// Set of treatment days combined from TreatmentDays.Flag values; it has no property of its
        /// own, so every change goes through SetDays to refresh the day images.
        /// </summary>
        private int days;

        public NewTreatmentViewModel()
        {
            // A new treatment gets its own Guid and the patient's id at once, before anything is
            // typed.
            AddInitiator<SelectTreatmentViewModel>(vm =>
            {
                traitement = new Traitement { TraitementId = Guid.NewGuid(), PatientId = vm.PatientId };
                isNew = true;
            });
            // Editing copies the stored treatment into the fields instead of creating one.
            AddInitiator<SeeTreatmentViewModel>(vm => Load(vm.Traitement));
        }

        public override string ScreenTitle
        {
            get
            {
                return isNew ? "Nouveau traitement" : "Modifier le traitement";
            }
        }

        [TWPropertyBinding(UIComponentName = "etName")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref name, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "etDosage")]
        public string Dosage
        {
            get
            {
                return dosage;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref dosage, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "etQuantity")]
        public string Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref quantity, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "etForme")]
        public string Forme
        {
            get
            {
                return forme;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref forme, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "etNote")]
        public string Note
        {
            get
            {
                return note;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref note, value);
            }
        }

        /// <summary>
        /// Flipped by MorningCommand through this setter, so RaiseAndSetIfChanged announces each
        /// change; Noon and Evening work the same way.
        /// </summary>
        public bool Morning
        {
            get
            {
                return morning;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref morning, value);
            }
        }

        public bool Noon
        {
            get
            {
                return noon;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref noon, value);
            }
        }

        public bool Evening
        {
            get
            {
                return evening;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref evening, value);
            }
        }

        [CommandBinding(UIComponentName = "vMorning")]
        public ICommand MorningCommand
        {
            get
            {
                return BuildCommand(() => Morning = !Morning);
            }
        }

        [CommandBinding(UIComponentName = "vNoon")]
        public ICommand NoonCommand
        {
            get
            {
                return BuildCommand(() => Noon = !Noon);
            }
        }

        [CommandBinding(UIComponentName = "vEvening")]
        public ICommand EveningCommand
        {
            get
            {
                return BuildCommand(() => Evening = !Evening);
            }
        }

        [CommandBinding(UIComponentName = "flMonday")]
        public ICommand MondayCommand
        {
            get
            {
                // XOR toggles the Monday flag: the first press adds the day, a second press
                // removes it and leaves days as it was; the other six day commands behave the
                // same.
                return BuildCommand(() => SetDays(days ^ TreatmentDays.Flag(DayOfWeek.Monday)));
            }
        }

        [CommandBinding(UIComponentName = "flTuesday")]
        public ICommand TuesdayCommand
        {
            get
            {
                return BuildCommand(() => SetDays(days ^ TreatmentDays.Flag(DayOfWeek.Tuesday)));
            }
        }

        [CommandBinding(UIComponentName = "flWednesday")]
        public ICommand WednesdayCommand
        {
            get
            {
                return BuildCommand(() => SetDays(days ^ TreatmentDays.Flag(DayOfWeek.Wednesday)));
            }
        }

        [CommandBinding(UIComponentName = "flThursday")]
        public ICommand ThursdayCommand
        {
            get
            {
                return BuildCommand(() => SetDays(days ^ TreatmentDays.Flag(DayOfWeek.Thursday)));
            }
        }

        [CommandBinding(UIComponentName = "flFriday")]
        public ICommand FridayCommand
        {
            get
            {
                return BuildCommand(() => SetDays(days ^ TreatmentDays.Flag(DayOfWeek.Friday)));
            }
        }

        [CommandBinding(UIComponentName = "flSaturday")]
        public ICommand SaturdayCommand
        {
            get
            {
                return BuildCommand(() => SetDays(days ^ TreatmentDays.Flag(DayOfWeek.Saturday)));
            }
        }

        [CommandBinding(UIComponentName = "flSunday")]
        public ICommand SundayCommand
        {
            get
            {
                return BuildCommand(() => SetDays(days ^ TreatmentDays.Flag(DayOfWeek.Sunday)));
            }
        }

        [CommandBinding(UIComponentName = "tvAllDays")]
        public ICommand AllDaysCommand
        {
            get
            {
                // Unlike the single days this sets rather than toggles, so pressing it twice still
                // leaves every day selected.
                return BuildCommand(() => SetDays(TreatmentDays.All));
            }
        }

        /// <summary>
        /// Computed from days on every read; SetDays raises the change for all seven image
        /// properties by name.
        /// </summary>
        public string MondayImagePath
        {
            get
            {
                return DayImage(DayOfWeek.Monday);
            }
        }
        public string TuesdayImagePath
        {
            get
            {
                return DayImage(DayOfWeek.Tuesday);
            }
        }
        public string WednesdayImagePath
        {
            get
            {
                return DayImage(DayOfWeek.Wednesday);
            }
        }
        public string ThursdayImagePath
        {
            get
            {
                return DayImage(DayOfWeek.Thursday);
            }
        }
        public string FridayImagePath
        {
            get
            {
                return DayImage(DayOfWeek.Friday);
            }
        }
        public string SaturdayImagePath
        {
            get
            {
                return DayImage(DayOfWeek.Saturday);
            }
        }
        public string SundayImagePath
        {
            get
            {
                return DayImage(DayOfWeek.Sunday);
            }
        }

        /// <summary>
        /// The day's drawable: "ic_monday", or "ic_monday_selected" when it is given that day.
        /// </summary>
        private string DayImage(DayOfWeek _day)
        {
            // The day's name comes from DayOfWeek.ToString lowered with the invariant culture, so
            // the drawable name does not depend on the device language.
            return "ic_" + _day.ToString().ToLowerInvariant() + (TreatmentDays.Has(days, _day) ? "_selected" : "");
        }

        private void SetDays(int _days)
        {
            // The field is set before the notifications, so the image getters read the new value.
            days = _days;
            foreach (DayOfWeek day in TreatmentDays.Week)
            {
                // The name is built from the enum value, e.g. DayOfWeek.Friday gives
                // "FridayImagePath"; renaming an image property would stop its refresh without any
                // error.
                this.RaisePropertyChanged(day + "ImagePath");
            }
        }

        private void Load(Traitement _traitement)
        {
            // Fields are written directly, so no change notification is raised here, and isNew
            // keeps its false default.
            traitement = _traitement;
            name = _traitement.Nom;
            dosage = _traitement.Dosage;
            quantity = _traitement.Quantite;
            forme = _traitement.Forme;
            note = _traitement.Note;
            morning = _traitement.Matin;
            noon = _traitement.Midi;
            evening = _traitement.Soir;
            days = _traitement.Jours;
        }

        public void Save()
        {
            // Only the name is required; a blank or whitespace-only name shows an error and the
            // view stays open with nothing written.
            if (string.IsNullOrWhiteSpace(Name))
            {
                Factory.UIHelper.ShowError("Saisissez le nom du traitement.");
                return;
            }
            // Only the name is trimmed; the other texts are stored as typed, including null for a
            // field of a new treatment that was never filled.
            traitement.Nom = Name.Trim();
            traitement.Dosage = Dosage;
            traitement.Quantite = Quantity;
            traitement.Forme = Forme;
            traitement.Note = Note;
            traitement.Matin = Morning;
            traitement.Midi = Noon;
            traitement.Soir = Evening;
            // days is copied from the field, since it has no public property.
            traitement.Jours = days;
            // The same object goes to Insert for a new treatment and to UpdateChanged for an
            // edited one.
            if (isNew)
            {
                Factory.DatabaseManager.Insert(traitement);
            }
            else
            {
                Factory.DatabaseManager.UpdateChanged(traitement);
            }
            // The view closes only after the write; the early return above skips it.
            Factory.Navigator.CloseView(this);
        }
    }
}
