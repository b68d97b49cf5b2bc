using System;

namespace Selvolia.Medical.Objects
{
    /// <summary>An entity with an address in a Locality; each entity copies, merges and compares LocalityId itself.</summary>
    public abstract class AlbusAirMobileWithLocality<T> : AlbusAirMobileObject<T> where T : AlbusAirMobileWithLocality<T>
    {
        public Guid? LocalityId { get; set; }

        [global::SQLite.Ignore]
        public Locality Locality { get; set; }
    }
}
