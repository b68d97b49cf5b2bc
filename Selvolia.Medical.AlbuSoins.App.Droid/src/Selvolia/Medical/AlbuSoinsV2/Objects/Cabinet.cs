using System;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// A practice of the user (the server's, fetched when the user signs in); a patient is followed by some.
    /// </summary>
    [Table("Cabinet")]
    public class Cabinet
    {
        [PrimaryKey]
        public Guid CabinetId { get; set; }
        public string Nom { get; set; }
    }
}
