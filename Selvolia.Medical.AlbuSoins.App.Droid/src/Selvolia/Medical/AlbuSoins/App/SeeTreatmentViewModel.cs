/*
 * Shows one treatment, which Load reads for either of two openers. The treatments list hands over
 * the id of the treatment it shows, while the timeline hands over its selected entry, whose
 * treatment is then looked up. Every bound property reads Traitement directly, so Load must run
 * before the view binds. After editing, OnReload rereads the treatment and signals a change on
 * every property. Results are passed on to the screen below.
 */
using System;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A treatment's details, opened from the treatments or from an entry of the timeline; edit
    /// opens its form.
    /// </summary>
    public class SeeTreatmentViewModel : ViewModel
    {
        public SeeTreatmentViewModel()
        {
            AddInitiator<SelectTreatmentViewModel>(vm => Load(vm.SeenTraitementId));
            // The timeline must have a selected entry, and that entry must be linked to a
            // treatment, because both .Value reads require it.
            AddInitiator<TimelineViewModel>(vm => Load(Factory.DatabaseManager.Find<Evenement>(vm.SelectedEventId.Value).TraitementId.Value));
        }

        public override string ScreenTitle
        {
            get
            {
                return "Traitement";
            }
        }

        public Traitement Traitement { get; private set; }

        [OWPropertyBinding(UIComponentName = "tvTreatmentName")]
        public string Name
        {
            get
            {
                return Traitement.Nom;
            }
        }

        /// <summary>
        /// "500 mg - 2 comprimés".
        /// </summary>
        [OWPropertyBinding(UIComponentName = "tvTreatmentDosage")]
        public string DosageText
        {
            get
            {
                // Quantity and form are joined with a space first, then the dosage and that part
                // are joined with a dash, which gives the shape in the summary.
                return TreatmentDays.Join(" - ", Traitement.Dosage, TreatmentDays.Join(" ", Traitement.Quantite, Traitement.Forme));
            }
        }

        [OWPropertyBinding(UIComponentName = "tvTreatmentDays")]
        public string DaysText
        {
            get
            {
                return TreatmentDays.Format(Traitement.Jours);
            }
        }

        [OWPropertyBinding(UIComponentName = "tvTreatmentNote")]
        public string Note
        {
            get
            {
                return Traitement.Note;
            }
        }

        [OWPropertyBinding(UIComponentName = "flTreatmentNote", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool HasNote
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Traitement.Note);
            }
        }

        [OWPropertyBinding(UIComponentName = "llTreatmentPeriod", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool HasPeriod
        {
            get
            {
                // The period row shows when any one of morning, noon or evening is set. Each of
                // the three marks below is shown from its own flag.
                return Traitement.Matin || Traitement.Midi || Traitement.Soir;
            }
        }

        [OWPropertyBinding(UIComponentName = "vMorningSelected", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool Morning
        {
            get
            {
                return Traitement.Matin;
            }
        }

        [OWPropertyBinding(UIComponentName = "vNoonSelected", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool Noon
        {
            get
            {
                return Traitement.Midi;
            }
        }

        [OWPropertyBinding(UIComponentName = "vEveningSelected", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool Evening
        {
            get
            {
                return Traitement.Soir;
            }
        }

        private void Load(Guid _traitementId)
        {
            // All the bound properties read the instance kept here, so the screen shows the values
            // from the last Load.
            Traitement = Factory.DatabaseManager.Find<Traitement>(_traitementId);
        }

        /// <summary>
        /// The edited treatment goes on down to the screen below (the timeline redraws its entries).
        /// </summary>
        public override void OnResult(object _vm)
        {
            Factory.Navigator.HandResultDown(this, _vm);
        }

        /// <summary>
        /// Back from the form, the treatment may have changed.
        /// </summary>
        internal override void OnReload()
        {
            // Reloads by the current id, so Traitement must already be set.
            Load(Traitement.TraitementId);
            // An empty property name signals that every property changed, so each binding rereads
            // the new treatment.
            this.RaisePropertyChanged(string.Empty);
        }

        public void OnEditClicked()
        {
            // No treatment id is passed here; the view kind opened is the new-treatment one.
            Factory.Navigator.StartView(eViewKind.NewTreatment);
        }
    }
}
