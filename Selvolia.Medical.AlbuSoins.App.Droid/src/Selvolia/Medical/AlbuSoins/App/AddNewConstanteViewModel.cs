using System;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A vital sign of the user's own, with no unit; sent to the server with the timeline.
    /// </summary>
    public class AddNewConstanteViewModel : AddNewTypeViewModel
    {
        public override string ScreenTitle
        {
            get
            {
                return "Nouvelle constante";
            }
        }

        protected override string[] Icons
        {
            get
            {
                return new[] { "ic_timeline_constante" };
            }
        }

        protected override void Insert(string _name, string _icon)
        {
            Factory.DatabaseManager.Insert(new Constante { ConstanteId = Guid.NewGuid(), Nom = _name, Icone = _icon, SyncStatus = eSyncStatus.None });
        }
    }
}
