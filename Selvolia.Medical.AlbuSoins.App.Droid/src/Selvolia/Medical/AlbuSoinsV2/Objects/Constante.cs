using System;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// A kind of vital sign measured (temperature, pulse...), built in or made by the user.
    /// </summary>
    [Table("Constante")]
    public class Constante : IEntitySync
    {
        [PrimaryKey]
        public Guid ConstanteId { get; set; }
        public string Nom { get; set; }
        public string Unite { get; set; }
        /// <summary>
        /// The drawable's name.
        /// </summary>
        public string Icone { get; set; }
        public eSyncStatus SyncStatus { get; set; }

        [Ignore]
        public Guid Id
        {
            get
            {
                return ConstanteId;
            }
        }
    }
}
