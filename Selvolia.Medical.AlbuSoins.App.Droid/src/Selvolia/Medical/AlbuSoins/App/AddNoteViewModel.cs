/*
 * Writes a note for a patient, opened either from the add-entry list or as a routine step, which
 * also prefills the text from the routine's entry and supplies the step button text. SaveNote
 * rejects blank text, stores the trimmed text as a new Note entry and closes.
 */
using System;
using I18NPortable;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Writes a note into the patient's timeline.
    /// </summary>
    public class AddNoteViewModel : ViewModel
    {
        private string note, stepButtonText;

        public AddNoteViewModel()
        {
            AddInitiator<AddElementViewModel>(vm => PatientId = vm.PatientId);
            AddInitiator<AddNewSequenceViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                ModeSequence = true;
                stepButtonText = vm.StepButtonText;
                Note = vm.CurrentStep[0].Texte;
            });
        }

        public Guid PatientId { get; private set; }

        /// <summary>
        /// A step of a routine (handed over by the routine); the button then goes to the next step.
        /// </summary>
        public bool ModeSequence { get; private set; }

        public override string ScreenTitle
        {
            get
            {
                return "Note";
            }
        }

        [TWPropertyBinding(UIComponentName = "edtNote")]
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

        public string GetRightBarButtonText()
        {
            // Outside a routine the button reads the translated "save".
            return ModeSequence ? stepButtonText : "save".Translate();
        }

        public void SaveNote()
        {
            // Whitespace-only text counts as empty.
            if (string.IsNullOrWhiteSpace(Note))
            {
                Factory.UIHelper.ShowError("Saisissez le texte de la note.");
                return;
            }
            // A new entry every time, even in a routine step, so the routine's own entry is left
            // as it was.
            Factory.DatabaseManager.Insert(new Evenement(PatientId, eEvenementType.Note) { Texte = Note.Trim() });
            Factory.Navigator.CloseView(this);
        }
    }
}
