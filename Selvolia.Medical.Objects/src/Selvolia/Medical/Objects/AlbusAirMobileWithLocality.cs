using System;

namespace Selvolia.Medical.Objects
{
    /// <summary>An entity with an address in a Locality; each entity copies, merges and compares LocalityId itself.</summary>
    public abstract class AlbusAirMobileWithLocality<T> : AlbusAirMobileObject<T> where T : AlbusAirMobileWithLocality<T>
    {
        #region Properties

        public Guid? LocalityId { get; set; }

        #endregion

        #region Navigation properties

        [global::SQLite.Ignore]
        public Locality Locality { get; set; }

        #endregion
    }
}
