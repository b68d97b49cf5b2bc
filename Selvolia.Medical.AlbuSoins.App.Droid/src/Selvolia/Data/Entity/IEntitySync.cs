using System;

namespace Selvolia.Data.Entity
{
    /// <summary>
    /// A table row synchronised with the server.
    /// </summary>
    public interface IEntitySync
    {
        Guid Id { get; }
        eSyncStatus SyncStatus { get; set; }
    }
}
