namespace Selvolia.Medical.Objects
{
    /// <summary>A row of a normed (imported) table, identified by the content key it builds.</summary>
    public abstract class AlbusAirMobileNormedFile<T> : AlbusAirMobileObject<T> where T : AlbusAirMobileNormedFile<T>
    {
        #region Methods

        public abstract override string GetCompositeKey();

        #endregion
    }
}
