/*
 * Fills in a wound follow-up part by part and saves it as a SuiviPlaies timeline entry plus a
 * SuiviPlaie row sharing its id. Parts() is the single list of the five parts; BuildItems turns
 * each into a title row and a content row, so the list holds two rows per part in Parts() order,
 * which OnItemClicked relies on to find a part. OnResult copies each picker's result into Plaie
 * and rebuilds the rows. Opened from a routine or the timeline, the SuiviPlaie with the entry's id
 * is loaded; from the timeline the rows open nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A wound follow-up: a section and a row for each of its parts, each row opening its picker;
    /// saved as a timeline entry. Opened from the timeline, it only shows the entry.
    /// </summary>
    public class AddSuiviPlaiesViewModel : ViewModel
    {
        private string stepButtonText;

        public AddSuiviPlaiesViewModel()
        {
            Items = Factory.Binder.BuildReactiveList(BuildItems(), OnItemClicked);
            AddInitiator<AddElementViewModel>(vm => PatientId = vm.PatientId);
            AddInitiator<AddNewSequenceViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                ModeSequence = true;
                stepButtonText = vm.StepButtonText;
                // With no SuiviPlaie under that id, the empty one is kept.
                Plaie = Factory.DatabaseManager.Find<SuiviPlaie>(vm.CurrentStep[0].EvenementId) ?? Plaie;
                // The constructor built the rows from the empty Plaie, so they are rebuilt for the
                // loaded one.
                Refresh();
            });
            AddInitiator<TimelineViewModel>(vm =>
            {
                ReadMode = true;
                Plaie = Factory.DatabaseManager.Find<SuiviPlaie>(vm.SelectedEventId) ?? Plaie;
                Refresh();
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "Suivi de plaie";
            }
        }

        public Guid PatientId { get; private set; }

        public SuiviPlaie Plaie { get; private set; } = new SuiviPlaie();

        /// <summary>
        /// Shown from the timeline: nothing can be changed.
        /// </summary>
        public bool ReadMode { get; private set; }

        /// <summary>
        /// A routine's step (handed over by the routine).
        /// </summary>
        public bool ModeSequence { get; set; }

        [ListBinding(UIComponentName = "rvSuiviPlaies")]
        public AppReactiveList<SuiviPlaiesItem> Items { get; }

        /// <summary>
        /// Each part: its title, its picker and what was picked ("" when nothing).
        /// </summary>
        private IEnumerable<(string Title, eViewKind View, string Value)> Parts()
        {
            yield return ("Localisation", eViewKind.SelectLocalisation, Join(" - ", Plaie.Localisation, Plaie.LocalisationDetail));
            // Aspect "Rouge", Exsudat "Abondant" and Saignant true give "Rouge, exsudat abondant,
            // saignant".
            yield return ("État", eViewKind.SelectState, Join(", ", Plaie.Aspect, Plaie.Exsudat != null ? "exsudat " + Plaie.Exsudat.ToLower() : null,
                Plaie.Malodorant ? "malodorant" : null, Plaie.Saignant ? "saignant" : null, Plaie.EtatDetail));
            // Null becomes "", the value every caller reads as nothing picked.
            yield return ("Stade", eViewKind.SelectStage, Plaie.Stade ?? "");
            yield return ("Nettoyage", eViewKind.SelectCleaning, Join(" - ", Plaie.Nettoyage, Plaie.NettoyageDetail));
            yield return ("Pansement", eViewKind.SelectBandage, Join(" - ", Plaie.Pansement, Plaie.PansementDetail));
        }

        private static string Join(string _separator, params string[] _values)
        {
            // Blank values are dropped, so separators only fall between picked ones; all blank
            // gives "".
            return string.Join(_separator, _values.Where(v => !string.IsNullOrWhiteSpace(v)));
        }

        private IEnumerable<SuiviPlaiesItem> BuildItems()
        {
            return Parts().SelectMany(p => new[]
            {
                new SuiviPlaiesItem { Text = p.Title, IsFilled = p.Value != "" },
                new SuiviPlaiesItem { IsContent = true, Text = p.Value != "" ? p.Value : "Non renseigné", IsFilled = p.Value != "" }
            });
        }

        private void Refresh()
        {
            // The same list is cleared and refilled, keeping the instance bound to the view.
            Items.Clear();
            Items.AddRange(BuildItems());
        }

        /// <summary>
        /// A part's section or row opens its picker.
        /// </summary>
        private void OnItemClicked(SuiviPlaiesItem _item)
        {
            if (!ReadMode)
            {
                // Two rows per part: rows 0 and 1 are Localisation, 2 and 3 État, so row 5 gives
                // part 2, Stade.
                Factory.Navigator.StartView(Parts().ElementAt(Items.IndexOf(_item) / 2).View);
            }
        }

        /// <summary>
        /// A picker handed back what was picked.
        /// </summary>
        public override void OnResult(object _vm)
        {
            switch (_vm)
            {
                case SuiviPlaiesLocationViewModel location:
                    Plaie.Localisation = location.Location;
                    Plaie.LocalisationDetail = location.Detail;
                    Plaie.LocalisationDeFace = location.ManIsFront;
                    break;
                case SuiviPlaiesStateViewModel state:
                    Plaie.Aspect = state.Aspect;
                    Plaie.Exsudat = state.Exsudat;
                    Plaie.Malodorant = state.Malodorant;
                    Plaie.Saignant = state.Saignant;
                    Plaie.EtatDetail = state.Detail;
                    break;
                case SuiviPlaiesStageViewModel stage:
                    Plaie.Stade = stage.Value;
                    break;
                case SuiviPlaiesCleaningViewModel cleaning:
                    Plaie.Nettoyage = cleaning.Value;
                    Plaie.NettoyageDetail = cleaning.Detail;
                    break;
                case SuiviPlaiesBandageViewModel bandage:
                    Plaie.Pansement = bandage.Value;
                    Plaie.PansementDetail = bandage.Detail;
                    break;
                default:
                    // Any other result leaves Plaie and the rows as they were.
                    return;
            }
            Refresh();
            // Plaie's own properties changed, not the reference, so bindings on Plaie are told to
            // read it again.
            this.RaisePropertyChanged(nameof(Plaie));
        }

        public string GetRightBarButtonText()
        {
            return stepButtonText;
        }

        /// <summary>
        /// Adds the follow-up to the patient's timeline, its summary as the entry's text.
        /// </summary>
        public void Save()
        {
            var filled = Parts().Where(p => p.Value != "").ToList();
            if (filled.Count == 0)
            {
                Factory.UIHelper.ShowError("Renseignez au moins un élément du suivi de plaie.");
                return;
            }
            var evenement = new Evenement(PatientId, eEvenementType.SuiviPlaies)
            {
                Texte = string.Join("\n", filled.Select(p => $"{p.Title} : {p.Value}"))
            };
            // The follow-up row takes the new entry's id, the id Find<SuiviPlaie> is given when
            // the entry is opened again.
            Plaie.EvenementId = evenement.EvenementId;
            // In one transaction, so the entry and its follow-up are stored together or not at
            // all.
            Factory.DatabaseManager.RunInTransaction(() =>
            {
                Factory.DatabaseManager.Insert(evenement);
                Factory.DatabaseManager.Insert(Plaie);
            });
            Factory.Navigator.CloseView(this);
        }
    }

    /// <summary>
    /// A part's title (IsContent false) or what was picked for it.
    /// </summary>
    public class SuiviPlaiesItem
    {
        public bool IsContent { get; set; }
        public string Text { get; set; }
        public bool IsFilled { get; set; }
    }
}
