using System;
using System.Linq;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The kinds of entry to add to the patient's timeline, each opening its screen.
    /// </summary>
    public class AddElementViewModel : ViewModel
    {
        private static readonly (string Text, string Icon, eViewKind View)[] Elements =
        {
            ("Note", "ic_timeline_note", eViewKind.AddNote),
            ("Photo", "ic_timeline_photo", eViewKind.AddPhoto),
            ("Mémo vocal", "ic_timeline_memo", eViewKind.Memo),
            ("Constante", "ic_timeline_constante", eViewKind.SelectConstanteType),
            ("Soin", "ic_timeline_soin", eViewKind.SelectSoinType),
            ("Traitement", "ic_timeline_traitement", eViewKind.SelectTreatment),
            ("Suivi de plaie", "ic_timeline_suivi_plaies", eViewKind.AddSuiviPlaies)
        };

        public AddElementViewModel()
        {
            Items = Factory.Binder.BuildReactiveList(Elements.Select(e => new AddElementItem { Text = e.Text, IconPath = e.Icon }),
                item => Factory.Navigator.StartView(Elements[Items.IndexOf(item)].View));
            AddInitiator<TimelineViewModel>(vm => PatientId = vm.PatientId);
        }

        public override string ScreenTitle
        {
            get
            {
                return "Ajouter un élément";
            }
        }

        /// <summary>
        /// The patient whose timeline gets the entry.
        /// </summary>
        public Guid PatientId { get; private set; }

        [ListBinding(UIComponentName = "rvElements")]
        public AppReactiveList<AddElementItem> Items { get; }

        /// <summary>
        /// An entry was saved: back to the timeline.
        /// </summary>
        public override void OnResult(object _vm)
        {
            Factory.Navigator.CloseView(this);
        }
    }

    /// <summary>
    /// A row of a list to pick from (entry kinds, care types...): its text and icon.
    /// </summary>
    public class AddElementItem
    {
        public string Text { get; set; }
        public string IconPath { get; set; }
    }
}
