/*
 * Builds a routine from entries selected on the timeline, stores it as a Sequence row listing
 * their ids, and may dispense it at once. Dispensing copies the entries that have no screen of
 * their own straight into the timeline, groups the rest into steps and opens each step's screen in
 * turn; those screens read CurrentStep and StepButtonText from this view model to prefill
 * themselves. The step index, the step list and the stepSaved flag are shared by NextStep,
 * OnResult and OnReload: a step's screen reports a save through OnResult, and OnReload then moves
 * on, or closes when nothing was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using I18NPortable;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Saves the timeline's selected entries as a routine, then may dispense it: each entry's screen
    /// opens in turn, prefilled (the treatments in one step), each step saving its entry. The
    /// timeline reads the name saved.
    /// </summary>
    public partial class AddNewSequenceViewModel : ViewModel
    {
        private string typeName;
        private List<List<Evenement>> steps;
        /// <summary>
        /// Stays -1 until dispensing begins, which is how OnReload tells a return from the recap
        /// screen from a return from a step.
        /// </summary>
        private int step = -1;
        /// <summary>
        /// Set by OnResult and cleared by the OnReload that acts on it.
        /// </summary>
        private bool stepSaved;

        public AddNewSequenceViewModel()
        {
            AddInitiator<TimelineViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                List<Guid> ids = vm.SelectedSequenceItemIds.ToList();
                // Entries come in creation order, whatever order they were selected in.
                Evenements = Factory.DatabaseManager.Table<Evenement>().Where(e => ids.Contains(e.EvenementId)).OrderBy(e => e.DateCreation).ToList();
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "Nouvelle routine";
            }
        }

        public Guid PatientId { get; private set; }

        /// <summary>
        /// The routine's entries, in the order they were done.
        /// </summary>
        public List<Evenement> Evenements { get; private set; } = new List<Evenement>();

        [TWPropertyBinding(UIComponentName = "edtConstanteName")]
        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref typeName, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwRecap")]
        public string Recap
        {
            get
            {
                // One entry gives "1 élément : voir le détail", three give "3 éléments : voir le
                // détail".
                return $"{Evenements.Count} élément{(Evenements.Count > 1 ? "s" : "")} : voir le détail";
            }
        }

        [CommandBinding(UIComponentName = "tvwRecap")]
        public ICommand RecapCommand
        {
            get
            {
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.SequenceRecap));
            }
        }

        [CommandBinding(UIComponentName = "flSave")]
        public ICommand SaveCommand
        {
            get
            {
                return BuildCommand(SaveNewType);
            }
        }

        [CommandBinding(UIComponentName = "flSaveDispense")]
        public ICommand SaveDispenseCommand
        {
            get
            {
                return BuildCommand(() =>
                {
                    if (Save())
                    {
                        Dispense();
                    }
                });
            }
        }

        /// <summary>
        /// The entries of the step being dispensed.
        /// </summary>
        public List<Evenement> CurrentStep
        {
            get
            {
                // Only valid while dispensing: before Dispense fills steps, or with step at -1,
                // this throws.
                return steps[step];
            }
        }

        /// <summary>
        /// The step's button: "next", the last one's "save".
        /// </summary>
        public string StepButtonText
        {
            get
            {
                // step is an index, so the last step is steps.Count - 1; a single step shows
                // "save" at once.
                return (step == steps.Count - 1 ? "save" : "next").Translate();
            }
        }

        public void SaveNewType()
        {
            if (Save())
            {
                Factory.Navigator.CloseView(this);
            }
        }

        private bool Save()
        {
            if (string.IsNullOrWhiteSpace(TypeName))
            {
                ASUiHelper.ShowErrorDialog("Saisissez un nom.");
                return false;
            }
            // The trimmed name is written back so the bound field and the timeline both see it.
            TypeName = TypeName.Trim();
            // EvenementIds holds the entry ids comma-joined in creation order.
            Factory.DatabaseManager.Insert(new Sequence
            {
                SequenceId = Guid.NewGuid(), PatientId = PatientId, Nom = TypeName, SyncStatus = eSyncStatus.None,
                EvenementIds = string.Join(",", Evenements.Select(e => e.EvenementId))
            });
            return true;
        }

        /// <summary>
        /// Entries with no screen of their own (care acts, photos, memos) are added again at once;
        /// the others are steps, the treatments together.
        /// </summary>
        private void Dispense()
        {
            // One time for every copy, so the entries added at once share the same date.
            DateTime now = DateTime.Now;
            Factory.DatabaseManager.InsertAll(Evenements.Where(e => !HasStep(e)).Select(e =>
            {
                // Each copy is authored by the current user, unpinned and not marked as modified,
                // whatever the original was.
                Evenement copy = e.CopyAt(now);
                copy.AuteurId = SettingsHelper.UserId;
                copy.DateModifiee = copy.Epingle = false;
                return copy;
            }).ToList());
            // Steps keep creation order, treatments last and together: note, treatment A,
            // constante, treatment B gives [note], [constante], [A, B].
            steps = Evenements.Where(e => e.Type != eEvenementType.Traitement && HasStep(e)).Select(e => new List<Evenement> { e }).ToList();
            List<Evenement> traitements = Evenements.Where(e => e.Type == eEvenementType.Traitement).ToList();
            if (traitements.Count > 0)
            {
                steps.Add(traitements);
            }
            NextStep();
        }

        private static bool HasStep(Evenement _event)
        {
            return _event.Type == eEvenementType.Note || _event.Type == eEvenementType.Constante || _event.Type == eEvenementType.SuiviPlaies || _event.Type == eEvenementType.Traitement;
        }

        private static readonly Dictionary<eEvenementType, eViewKind> StepViews = new Dictionary<eEvenementType, eViewKind>
        {
            { eEvenementType.Note, eViewKind.AddNote }, { eEvenementType.Constante, eViewKind.AddConstante },
            { eEvenementType.SuiviPlaies, eViewKind.AddSuiviPlaies }, { eEvenementType.Traitement, eViewKind.SelectTreatment }
        };

        private void NextStep()
        {
            // Pre-increment: the first call moves from -1 to 0; going past the last step closes
            // this screen.
            if (++step < steps.Count)
            {
                // The screen is chosen by the step's first entry; StepViews holds exactly the
                // types HasStep accepts.
                Factory.Navigator.StartView(StepViews[CurrentStep[0].Type]);
            }
            else
            {
                Factory.Navigator.CloseView(this);
            }
        }

        public override void OnResult(object _vm)
        {
            stepSaved = true;
        }

        /// <summary>
        /// A step saved goes on to the next; a step left without saving ends the dispensing.
        /// </summary>
        internal override void OnReload()
        {
            if (step < 0)
            {
                return;
            }
            if (stepSaved)
            {
                stepSaved = false;
                NextStep();
            }
            else
            {
                // Leaving a step without saving ends dispensing; copies already inserted and steps
                // already saved stay in the timeline.
                Factory.Navigator.CloseView(this);
            }
        }
    }
}
