using Selvolia.Data.Entity;

namespace Selvolia.Medical
{
    /// <summary>A medical entity, which tells its kind through its eMedicalType.</summary>
    public interface IMedicalObject : IEntity<eMedicalType>
    {
    }
}
