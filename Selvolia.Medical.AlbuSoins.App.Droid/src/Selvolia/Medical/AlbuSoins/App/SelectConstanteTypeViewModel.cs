/*
 * The vital-sign version of SelectTypeViewModel. It supplies the types not marked deleted, how
 * each becomes a row, the view that adds a type, and the text naming a deleted one. It also
 * defines what a tap and a delete do. A tap keeps the type in SelectedConstante and opens the
 * value entry, and once that entry hands its result back, this screen closes too.
 */
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The vital signs to measure; a tap opens the value's entry. A deleted one stays in the
    /// database for the values already taken.
    /// </summary>
    public class SelectConstanteTypeViewModel : SelectTypeViewModel<Constante>
    {
        public override string ScreenTitle
        {
            get
            {
                return "Constantes";
            }
        }

        public Constante SelectedConstante { get; private set; }

        [ListBinding(UIComponentName = "rvConstante")]
        public AppReactiveList<AddElementItem> Constantes
        {
            get
            {
                return Items;
            }
        }

        protected override eViewKind AddTypeView
        {
            get
            {
                return eViewKind.AddNewConstante;
            }
        }

        protected override string DeletedWhat
        {
            get
            {
                return "ce type de constante";
            }
        }

        protected override IEnumerable<Constante> GetTypes()
        {
            return Factory.DatabaseManager.GetConstantes().Where(c => c.SyncStatus != eSyncStatus.Deleted);
        }

        protected override AddElementItem ToItem(Constante _type)
        {
            return new AddElementItem { Text = _type.Nom, IconPath = _type.Icone };
        }

        protected override void OnTypeSelected(Constante _type)
        {
            SelectedConstante = _type;
            Factory.Navigator.StartView(eViewKind.AddConstante);
        }

        protected override void DeleteType(Constante _type)
        {
            // Only the sync status changes, and the row is updated rather than removed, so
            // GetTypes filters it out from then on.
            _type.SyncStatus = eSyncStatus.Deleted;
            Factory.DatabaseManager.Update(_type);
        }

        /// <summary>
        /// A value was saved: back to the timeline.
        /// </summary>
        public override void OnResult(object _vm)
        {
            // Results from view models of any other type leave this screen open.
            if (_vm is AddConstanteViewModel)
            {
                Factory.Navigator.CloseView(this);
            }
        }
    }
}
