/*
 * The care-act version of SelectTypeViewModel. Types come sorted by name. A tap inserts a care
 * entry for PatientId with the type's name as its text, then closes. Deleting removes the type's
 * row from the table, unlike the vital signs, which are only marked deleted.
 */
using System;
using System.Collections.Generic;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The care acts; a tap records that care in the patient's timeline, now.
    /// </summary>
    public class SelectSoinTypeViewModel : SelectTypeViewModel<TypeSoin>
    {
        public override string ScreenTitle
        {
            get
            {
                return "Soins";
            }
        }

        [ListBinding(UIComponentName = "rvSelectSoinType")]
        public AppReactiveList<AddElementItem> TypesSoin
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
                return eViewKind.AddNewSoin;
            }
        }

        protected override string DeletedWhat
        {
            get
            {
                return "ce type de soin";
            }
        }

        protected override IEnumerable<TypeSoin> GetTypes()
        {
            return Factory.DatabaseManager.Table<TypeSoin>().OrderBy(t => t.Nom);
        }

        protected override AddElementItem ToItem(TypeSoin _type)
        {
            return new AddElementItem { Text = _type.Nom, IconPath = _type.Icone };
        }

        protected override void OnTypeSelected(TypeSoin _type)
        {
            // The name is copied into the entry's text, and the screen closes straight after, so
            // one tap records the care with no confirmation.
            Factory.DatabaseManager.Insert(new Evenement(PatientId, eEvenementType.Soin) { Texte = _type.Nom });
            Factory.Navigator.CloseView(this);
        }

        protected override void DeleteType(TypeSoin _type)
        {
            // A hard delete, so the type leaves both this list and the table.
            Factory.DatabaseManager.Delete(_type);
        }
    }
}
