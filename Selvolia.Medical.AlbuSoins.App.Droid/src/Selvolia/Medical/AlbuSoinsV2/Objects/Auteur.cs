using System;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// Someone who adds entries to timelines: the user (AuteurId is the account's UserId) or a
    /// colleague following the same patients.
    /// </summary>
    [Table("Auteur")]
    public class Auteur : IEntitySync
    {
        [PrimaryKey]
        public Guid AuteurId { get; set; }
        public string FullName { get; set; }
        public eSyncStatus SyncStatus { get; set; }

        [Ignore]
        public Guid Id
        {
            get
            {
                return AuteurId;
            }
        }
    }
}
