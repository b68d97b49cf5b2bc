using System;
using SQLite;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// A kind of care act (injection, dressing...), built in or made by the user; a care recorded
    /// keeps its name.
    /// </summary>
    [Table("TypeSoin")]
    public class TypeSoin
    {
        [PrimaryKey]
        public Guid TypeSoinId { get; set; }
        public string Nom { get; set; }
        /// <summary>
        /// The drawable's name.
        /// </summary>
        public string Icone { get; set; }
    }
}
