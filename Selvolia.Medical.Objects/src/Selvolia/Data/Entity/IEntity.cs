namespace Selvolia.Data.Entity
{
    /// <summary>An entity that tells its kind through an enum value.</summary>
    public interface IEntity<TEnum>
    {
        #region Properties

        TEnum EnumType { get; }

        #endregion
    }
}
