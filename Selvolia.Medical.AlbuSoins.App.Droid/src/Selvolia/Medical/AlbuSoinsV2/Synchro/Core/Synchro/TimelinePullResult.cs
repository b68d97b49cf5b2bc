using System.Collections.Generic;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro
{
    /// <summary>
    /// A timeline pull's end, with the patient's events it added, updated or deleted locally.
    /// </summary>
    public class TimelinePullResult : SyncResult
    {
        public Dictionary<Evenement, eSyncAction> Items { get; } = new Dictionary<Evenement, eSyncAction>();

        public bool HasData
        {
            get
            {
                return Items.Count > 0;
            }
        }
    }
}
