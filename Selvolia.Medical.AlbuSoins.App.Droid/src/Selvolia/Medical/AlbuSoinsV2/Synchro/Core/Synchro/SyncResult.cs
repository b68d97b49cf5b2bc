namespace Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro
{
    /// <summary>
    /// How a sync ended; Message holds the failure when there is one.
    /// </summary>
    public class SyncResult
    {
        public string Message { get; set; }
        public bool IsSuccess { get; set; }
        public bool IsCanceled { get; set; }
    }
}
