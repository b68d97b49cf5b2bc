using System;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoins.App;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// An entry of a patient's timeline.
    /// </summary>
    [Table("Evenement")]
    public class Evenement : IEntitySync
    {
        public Evenement()
        {
        }

        /// <summary>
        /// A new entry of that type for the patient, by the signed-in author, now, not yet sent.
        /// </summary>
        public Evenement(Guid _patientId, eEvenementType _type)
        {
            EvenementId = Guid.NewGuid();
            PatientId = _patientId;
            DateCreation = DateTime.Now;
            AuteurId = SettingsHelper.UserId;
            Type = _type;
            SyncStatus = eSyncStatus.None;
        }

        [PrimaryKey]
        public Guid EvenementId { get; set; }
        [Indexed]
        public Guid PatientId { get; set; }
        public DateTime DateCreation { get; set; }
        public Guid AuteurId { get; set; }
        public eEvenementType Type { get; set; }
        /// <summary>
        /// A note's text, a care's name, a wound follow-up's summary.
        /// </summary>
        public string Texte { get; set; }
        /// <summary>
        /// A photo's or a memo's description.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// A photo's keywords, as typed ("plaie, talon").
        /// </summary>
        public string Tags { get; set; }
        /// <summary>
        /// A photo's or a memo's file path.
        /// </summary>
        public string Fichier { get; set; }
        public Guid? ConstanteId { get; set; }
        /// <summary>
        /// The value measured ("12/8" for a blood pressure).
        /// </summary>
        public string Valeur { get; set; }
        public Guid? TraitementId { get; set; }
        /// <summary>
        /// Shown at the top of the timeline, one a patient.
        /// </summary>
        public bool Epingle { get; set; }
        /// <summary>
        /// Its date was changed after it was added.
        /// </summary>
        public bool DateModifiee { get; set; }
        /// <summary>
        /// Replaced by a copy at another date; kept, no longer shown.
        /// </summary>
        public bool Archive { get; set; }
        public eSyncStatus SyncStatus { get; set; }

        [Ignore]
        public Guid Id
        {
            get
            {
                return EvenementId;
            }
        }

        /// <summary>
        /// Pins or unpins it in the database; with _updateSyncStatus the change is to be sent.
        /// </summary>
        public void PinInDb(bool _pin, bool _updateSyncStatus)
        {
            Epingle = _pin;
            if (_updateSyncStatus && SyncStatus == eSyncStatus.Synced)
            {
                SyncStatus = eSyncStatus.PushNeeded;
            }
            Factory.Singleton.DatabaseManager.Update(this);
        }

        /// <summary>
        /// A copy at another date under a new id, not sent yet.
        /// </summary>
        public Evenement CopyAt(DateTime _date)
        {
            var copy = (Evenement)MemberwiseClone();
            copy.EvenementId = Guid.NewGuid();
            copy.DateCreation = _date;
            copy.DateModifiee = true;
            copy.SyncStatus = eSyncStatus.None;
            return copy;
        }
    }
}
