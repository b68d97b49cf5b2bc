using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects.Requests
{
    /// <summary>
    /// A pulled row's version this device has saved, so the server no longer sends it.
    /// </summary>
    public class DischargeItem
    {
        public Guid Id { get; set; }
        public long Version { get; set; }
    }
}
