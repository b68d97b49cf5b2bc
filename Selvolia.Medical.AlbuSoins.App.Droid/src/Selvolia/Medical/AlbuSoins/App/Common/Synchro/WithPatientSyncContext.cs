using System;
using Newtonsoft.Json;

namespace Selvolia.Medical.AlbuSoins.App.Common.Synchro
{
    /// <summary>
    /// A patient's sync as each request tells the server (who asks, from which device, which patient, changes
    /// since when) and which steps run here.
    /// </summary>
    public class WithPatientSyncContext
    {
        public Guid UserId { get; set; }
        public Guid DeviceId { get; set; }
        public Guid PatientId { get; set; }
        public DateTime? LastSyncDate { get; set; }
        [JsonIgnore]
        public bool Pull { get; set; }
        [JsonIgnore]
        public bool Push { get; set; }
    }
}
