/*
 * Adds a care type of the user's own: the base class checks and trims the name, then Insert stores
 * a new TypeSoin with a fresh id and the single care icon.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A care act of the user's own.
    /// </summary>
    public class AddNewSoinViewModel : AddNewTypeViewModel
    {
        public override string ScreenTitle
        {
            get
            {
                return "Nouveau soin";
            }
        }

        protected override string[] Icons
        {
            get
            {
                return new[] { "ic_timeline_soin" };
            }
        }

        protected override void Insert(string _name, string _icon)
        {
            Factory.DatabaseManager.Insert(new TypeSoin { TypeSoinId = Guid.NewGuid(), Nom = _name, Icone = _icon });
        }
    }
}
