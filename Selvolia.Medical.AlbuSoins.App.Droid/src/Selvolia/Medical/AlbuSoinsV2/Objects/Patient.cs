using System;
using Selvolia.Data.Entity;
using Selvolia.Mobile.Common.Core;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// A patient of the user, synchronised with the server.
    /// </summary>
    [Table("Patient")]
    public class Patient : IEntitySync
    {
        [PrimaryKey]
        public Guid PatientId { get; set; }
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public DateTime? DateNaissance { get; set; }
        public string NumeroSecu { get; set; }
        public string TelPortable { get; set; }
        public string TelFixe { get; set; }
        public string TelProche { get; set; }
        public string TelMedecin { get; set; }
        public string Adresse { get; set; }
        public string ComplementAdresse { get; set; }
        public string CodePostal { get; set; }
        public string Ville { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string Antecedents { get; set; }
        public string HistoireMaladie { get; set; }
        /// <summary>
        /// The photo's file path.
        /// </summary>
        public string Photo { get; set; }
        /// <summary>
        /// The patient's practices (Cabinet ids), comma-separated.
        /// </summary>
        public string CabinetIds { get; set; }
        public eSyncStatus SyncStatus { get; set; }
        /// <summary>
        /// When the patient's timeline was last pulled from the server.
        /// </summary>
        public DateTime? LastSyncDateData { get; set; }

        [Ignore]
        public Guid Id
        {
            get
            {
                return PatientId;
            }
        }

        /// <summary>
        /// "DUPONT Jean-Marc".
        /// </summary>
        public string GetFullName()
        {
            return $"{Nom?.ToUpper()} {Prenom.Proper()}".Trim();
        }

        /// <summary>
        /// "82 ans", "7 mois"; null without a birth date.
        /// </summary>
        public string GetAge()
        {
            if (DateNaissance == null)
            {
                return null;
            }
            DateTime birth = DateNaissance.Value.Date, today = DateTime.Today;
            int months = (today.Year - birth.Year) * 12 + today.Month - birth.Month - (today.Day < birth.Day ? 1 : 0);
            return months < 12 ? $"{months} mois" : $"{months / 12} an{(months < 24 ? "" : "s")}";
        }

        /// <summary>
        /// The photo, else the default avatar (white for a coloured background).
        /// </summary>
        public string GetAvatar(bool _white)
        {
            return !string.IsNullOrEmpty(Photo) ? Photo : _white ? "ic_patient_white" : "ic_patient";
        }
    }
}
