namespace Selvolia.Medical.AlbuSoins.App
{
    public static class DebugConfig
    {
        /// <summary>
        /// Skips telling the server which pulled rows were received.
        /// </summary>
        public static readonly bool DisableDischarge = false;
    }
}
