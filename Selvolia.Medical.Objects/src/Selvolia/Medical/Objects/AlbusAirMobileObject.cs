global using BaseObjects = Selvolia.Medical.Objects;

namespace Selvolia.Medical.Objects
{
    /// <summary>Base of the mobile medical entities (FseDreLot names it as BaseObjects.AlbusAirMobileObject).</summary>
    public abstract class AlbusAirMobileObject<T> : MedicalObject<T> where T : AlbusAirMobileObject<T>
    {
    }
}
