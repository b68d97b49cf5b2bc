namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Debugging switches of the sync.
    /// </summary>
    public static class DebugConfig
    {
        /// <summary>
        /// Skips telling the server which pulled rows were received.
        /// </summary>
        public static readonly bool DisableDischarge = false;
    }
}
