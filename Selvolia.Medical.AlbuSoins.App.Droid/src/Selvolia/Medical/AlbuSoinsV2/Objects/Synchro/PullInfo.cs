using System;
using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoinsV2.Objects.Synchro
{
    /// <summary>
    /// A page of a pull: the rows other devices changed, each with its server version; Partial when more remain.
    /// </summary>
    public class PullInfo<TEntity>
    {
        public List<PullItem<TEntity>> Items { get; set; }
        public bool HasUpdate { get; set; }
        public eSplitStatus? SplitStatus { get; set; }
    }

    /// <summary>
    /// A pulled row with its id and server version, which the discharge sends back.
    /// </summary>
    public class PullItem<TEntity>
    {
        public Guid Id { get; set; }
        public long Version { get; set; }
        public TEntity Entity { get; set; }
    }

    /// <summary>
    /// Whether a pull page is the last (Complete) or more remain (Partial).
    /// </summary>
    public enum eSplitStatus
    {
        Partial,
        Complete
    }
}
