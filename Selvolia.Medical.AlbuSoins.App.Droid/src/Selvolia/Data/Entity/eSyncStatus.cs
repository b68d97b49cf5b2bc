namespace Selvolia.Data.Entity
{
    /// <summary>
    /// None: never synchronised; PushNeeded: changed here; Synced: as on the server; Deleted:
    /// deleted here, removed once the server has it.
    /// </summary>
    public enum eSyncStatus
    {
        None,
        PushNeeded,
        Synced,
        Deleted
    }
}
