namespace Selvolia.Data.Entity
{
    /// <summary>Marks an entity that navigation properties and collections can hold.</summary>
    public interface IStructuredEntity
    {
    }
}
