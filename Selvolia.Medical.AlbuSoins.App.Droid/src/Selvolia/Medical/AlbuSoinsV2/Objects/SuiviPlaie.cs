using System;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// The details of a wound follow-up, one per timeline entry of that type.
    /// </summary>
    [Table("SuiviPlaie")]
    public class SuiviPlaie
    {
        [PrimaryKey]
        public Guid EvenementId { get; set; }
        public string Localisation { get; set; }
        /// <summary>
        /// Picked on the body figure seen from the front (else from the back).
        /// </summary>
        public bool LocalisationDeFace { get; set; } = true;
        public string LocalisationDetail { get; set; }
        /// <summary>
        /// The tissues seen, joined by ", ".
        /// </summary>
        public string Aspect { get; set; }
        public string Exsudat { get; set; }
        public bool Malodorant { get; set; }
        public bool Saignant { get; set; }
        public string EtatDetail { get; set; }
        public string Stade { get; set; }
        public string Nettoyage { get; set; }
        public string NettoyageDetail { get; set; }
        public string Pansement { get; set; }
        public string PansementDetail { get; set; }
    }
}
