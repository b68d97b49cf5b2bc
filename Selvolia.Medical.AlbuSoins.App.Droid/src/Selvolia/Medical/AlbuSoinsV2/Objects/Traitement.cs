using System;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// A treatment of a patient; its doses given are timeline entries.
    /// </summary>
    [Table("Traitement")]
    public class Traitement : IEntitySync
    {
        [PrimaryKey]
        public Guid TraitementId { get; set; }
        [Indexed]
        public Guid PatientId { get; set; }
        public string Nom { get; set; }
        public string Dosage { get; set; }
        public string Quantite { get; set; }
        public string Forme { get; set; }
        public string Note { get; set; }
        public bool Matin { get; set; }
        public bool Midi { get; set; }
        public bool Soir { get; set; }
        /// <summary>
        /// The days it is given: the bit 1 &lt;&lt; (int)DayOfWeek of each.
        /// </summary>
        public int Jours { get; set; }
        /// <summary>
        /// Stopped: kept for the entries that name it.
        /// </summary>
        public bool Archive { get; set; }
        public eSyncStatus SyncStatus { get; set; }

        [Ignore]
        public Guid Id
        {
            get
            {
                return TraitementId;
            }
        }
    }
}
