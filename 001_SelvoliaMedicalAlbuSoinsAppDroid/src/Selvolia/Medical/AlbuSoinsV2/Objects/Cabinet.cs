using System;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// A practice of the user (filled by the synchronisation with the server); a patient is followed by some.
    /// </summary>
    [Table("Cabinet")]
    public class Cabinet
    {
        [PrimaryKey]
        public Guid CabinetId { get; set; }
        public string Nom { get; set; }
    }
}
