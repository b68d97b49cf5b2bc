/*
 * Holds the wound's state as one flat list of rows, ticked by taps. The rows kept in the fields
 * are concatenated into Items, and after each tap, as after the start values from the follow-up's
 * wound are applied, Update rebuilds Aspect, Exsudat, Malodorant and Saignant from the ticks.
 * Tissue rows allow several ticks, while OnItemClicked keeps at most one exudate amount ticked,
 * and section rows ignore taps.
 */
using System.Collections.Generic;
using System.Linq;
using ReactiveUI;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// How a row of the wound's state shows: a section's title, a checkbox or a switch.
    /// </summary>
    public enum eSuiviPlaiesStateRowType
    {
        /// <summary>
        /// A title row only; OnItemClicked returns at once for it.
        /// </summary>
        Section,
        Checkbox,
        Switch
    }

    /// <summary>
    /// A row of the wound's state: its text, how it shows, and whether it is ticked.
    /// </summary>
    public class SuiviPlaiesStateItem
    {
        public string Text { get; set; }
        public eSuiviPlaiesStateRowType RowType { get; set; }
        public bool Selected { get; set; }
    }

    /// <summary>
    /// The wound's state: the tissues seen (several), the exudate's amount (one), whether it smells
    /// or bleeds, and a free detail.
    /// </summary>
    public class SuiviPlaiesStateViewModel : ViewModel
    {
        /// <summary>
        /// Tissue rows: several may be ticked, and their texts are what Update joins and what the
        /// initiator splits back.
        /// </summary>
        private readonly List<SuiviPlaiesStateItem> aspects = Rows(eSuiviPlaiesStateRowType.Checkbox, "Nécrose", "Fibrine", "Bourgeonnement", "Épithélialisation");
        /// <summary>
        /// Exudate rows: OnItemClicked keeps at most one of them ticked, which Exsudat reports.
        /// </summary>
        private readonly List<SuiviPlaiesStateItem> exsudats = Rows(eSuiviPlaiesStateRowType.Checkbox, "Absent", "Faible", "Modéré", "Abondant");
        /// <summary>
        /// One-row lists unwrapped so that the two switches can be read directly by Update.
        /// </summary>
        private readonly SuiviPlaiesStateItem malodorant = Rows(eSuiviPlaiesStateRowType.Switch, "Malodorant")[0];
        private readonly SuiviPlaiesStateItem saignant = Rows(eSuiviPlaiesStateRowType.Switch, "Saignant")[0];
        private string aspect, exsudat, detail;
        private bool isMalodorant, isSaignant;

        public SuiviPlaiesStateViewModel()
        {
            // Row order: title, 4 tissues, title, 4 amounts, then the smell and bleeding switches,
            // 12 rows in all.
            var rows = Rows(eSuiviPlaiesStateRowType.Section, "Aspect de la plaie").Concat(aspects)
                .Concat(Rows(eSuiviPlaiesStateRowType.Section, "Exsudat")).Concat(exsudats).Concat(new[] { malodorant, saignant });
            Items = Factory.Binder.BuildReactiveList(rows, OnItemClicked);
            AddInitiator<AddSuiviPlaiesViewModel>(vm =>
            {
                // Aspect is stored as ticked texts joined by ", ", so splitting on the same
                // separator recovers them; "Nécrose, Fibrine" ticks those two rows, and null ticks
                // none.
                var picked = (vm.Plaie.Aspect ?? "").Split(", ");
                aspects.ForEach(i => i.Selected = picked.Contains(i.Text));
                // Ticks the one amount whose text equals the stored value; a value not among the
                // four ticks none.
                exsudats.ForEach(i => i.Selected = i.Text == vm.Plaie.Exsudat);
                malodorant.Selected = vm.Plaie.Malodorant;
                saignant.Selected = vm.Plaie.Saignant;
                Detail = vm.Plaie.EtatDetail;
                // Brings the four properties in line with the loaded ticks before any tap.
                Update();
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "État de la plaie";
            }
        }

        [ListBinding(UIComponentName = "rvState")]
        public AppReactiveList<SuiviPlaiesStateItem> Items { get; }

        [TWPropertyBinding(UIComponentName = "etDetail")]
        public string Detail
        {
            get
            {
                return detail;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref detail, value);
            }
        }

        /// <summary>
        /// The tissues ticked, joined by ", "; null when none.
        /// </summary>
        public string Aspect
        {
            get
            {
                return aspect;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref aspect, value);
            }
        }

        public string Exsudat
        {
            get
            {
                return exsudat;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref exsudat, value);
            }
        }

        public bool Malodorant
        {
            get
            {
                return isMalodorant;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref isMalodorant, value);
            }
        }

        public bool Saignant
        {
            get
            {
                return isSaignant;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref isSaignant, value);
            }
        }

        private static List<SuiviPlaiesStateItem> Rows(eSuiviPlaiesStateRowType _type, params string[] _texts)
        {
            // One row per text, all of the same type.
            return _texts.Select(t => new SuiviPlaiesStateItem { Text = t, RowType = _type }).ToList();
        }

        /// <summary>
        /// A tap ticks or unticks a row; ticking an exudate amount unticks the other amounts.
        /// </summary>
        private void OnItemClicked(SuiviPlaiesStateItem _item)
        {
            if (_item.RowType == eSuiviPlaiesStateRowType.Section)
            {
                return;
            }
            // Read before the amounts are cleared, so tapping the ticked amount leaves none
            // ticked, while tapping another one clears all and ticks only the new one.
            bool selected = !_item.Selected;
            if (exsudats.Contains(_item))
            {
                exsudats.ForEach(i => i.Selected = false);
            }
            _item.Selected = selected;
            // The properties are rebuilt before the list is redrawn.
            Update();
            Items.UpdateAllItemsData();
        }

        private void Update()
        {
            // Joined in list order, not tap order: ticking Fibrine and then Nécrose gives
            // "Nécrose, Fibrine"; with no tick the value is null, not an empty string.
            Aspect = aspects.Any(i => i.Selected) ? string.Join(", ", aspects.Where(i => i.Selected).Select(i => i.Text)) : null;
            // The first ticked amount, or null when none is ticked.
            Exsudat = exsudats.FirstOrDefault(i => i.Selected)?.Text;
            Malodorant = malodorant.Selected;
            Saignant = saignant.Selected;
        }

        /// <summary>
        /// Hands the state back to the follow-up.
        /// </summary>
        public void Save()
        {
            Factory.Navigator.CloseView(this);
        }
    }
}
