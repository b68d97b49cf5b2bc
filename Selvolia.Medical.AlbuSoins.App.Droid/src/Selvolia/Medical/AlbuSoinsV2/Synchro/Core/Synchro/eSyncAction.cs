namespace Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro
{
    /// <summary>
    /// What a pull did to a local row.
    /// </summary>
    public enum eSyncAction
    {
        Added,
        Updated,
        Deleted
    }
}
