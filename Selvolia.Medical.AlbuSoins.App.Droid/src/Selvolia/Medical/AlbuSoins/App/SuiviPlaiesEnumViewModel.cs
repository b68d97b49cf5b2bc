using System.Linq;
using ReactiveUI;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A row of a wound follow-up's list of values, ticked when it is the one picked.
    /// </summary>
    public class SuiviPlaiesEnumItem
    {
        public string CellTitle { get; set; }
        public bool Selected { get; set; }
    }

    /// <summary>
    /// One value picked from a list (a tap on the picked one unpicks it), with a free detail where
    /// the screen has one.
    /// </summary>
    public abstract class SuiviPlaiesEnumViewModel : ViewModel
    {
        private string picked, detail;

        protected SuiviPlaiesEnumViewModel(params string[] _values)
        {
            Items = Factory.Binder.BuildReactiveList(_values.Select(v => new SuiviPlaiesEnumItem { CellTitle = v }), i => Pick(i.Selected ? null : i.CellTitle));
        }

        [ListBinding(UIComponentName = "rvEnums")]
        public AppReactiveList<SuiviPlaiesEnumItem> Items { get; }

        public string Value
        {
            get
            {
                return picked;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref picked, value);
            }
        }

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

        protected void Pick(string _value)
        {
            Value = _value;
            foreach (SuiviPlaiesEnumItem item in Items)
            {
                item.Selected = item.CellTitle == _value;
            }
            Items.UpdateAllItemsData();
        }

        /// <summary>
        /// Hands the value back to the follow-up.
        /// </summary>
        public void Save()
        {
            Factory.Navigator.CloseView(this);
        }
    }

    /// <summary>
    /// The wound's stage, picked for the follow-up.
    /// </summary>
    public class SuiviPlaiesStageViewModel : SuiviPlaiesEnumViewModel
    {
        public SuiviPlaiesStageViewModel() : base("Stade 1 (rougeur)", "Stade 2 (phlyctène)", "Stade 3 (perte de peau totale)",
            "Stade 4 (muscle, tendon, os)", "Inclassable")
        {
            AddInitiator<AddSuiviPlaiesViewModel>(vm => Pick(vm.Plaie.Stade));
        }

        public override string ScreenTitle
        {
            get
            {
                return "Stade";
            }
        }
    }

    /// <summary>
    /// How the wound is cleaned, picked for the follow-up with a free detail.
    /// </summary>
    public class SuiviPlaiesCleaningViewModel : SuiviPlaiesEnumViewModel
    {
        public SuiviPlaiesCleaningViewModel() : base("Sérum physiologique", "Eau et savon doux", "Antiseptique", "Détersion mécanique")
        {
            AddInitiator<AddSuiviPlaiesViewModel>(vm =>
            {
                Pick(vm.Plaie.Nettoyage);
                Detail = vm.Plaie.NettoyageDetail;
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "Nettoyage";
            }
        }
    }

    /// <summary>
    /// The dressing put on the wound, picked for the follow-up with a free detail.
    /// </summary>
    public class SuiviPlaiesBandageViewModel : SuiviPlaiesEnumViewModel
    {
        public SuiviPlaiesBandageViewModel() : base("Compresses", "Interface", "Hydrocolloïde", "Hydrocellulaire", "Hydrogel", "Alginate",
            "Hydrofibre", "Charbon actif", "Film transparent")
        {
            AddInitiator<AddSuiviPlaiesViewModel>(vm =>
            {
                Pick(vm.Plaie.Pansement);
                Detail = vm.Plaie.PansementDetail;
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "Pansement";
            }
        }
    }
}
