using System;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// A routine: entries of a patient's timeline saved under a name, to add again in one go.
    /// </summary>
    [Table("Sequence")]
    public class Sequence : IEntitySync
    {
        [PrimaryKey]
        public Guid SequenceId { get; set; }
        [Indexed]
        public Guid PatientId { get; set; }
        public string Nom { get; set; }
        /// <summary>
        /// Its entries' ids, in the order they were done, joined by ",".
        /// </summary>
        public string EvenementIds { get; set; }
        public eSyncStatus SyncStatus { get; set; }

        [Ignore]
        public Guid Id
        {
            get
            {
                return SequenceId;
            }
        }
    }
}
