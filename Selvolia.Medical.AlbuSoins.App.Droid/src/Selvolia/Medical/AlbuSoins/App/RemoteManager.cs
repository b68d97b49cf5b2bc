using Selvolia.Mobile.Common.Core.DataAccess.Remote;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The servers the app talks to.
    /// </summary>
    public class RemoteManager
    {
        public RemoteClient AlbuSoins { get; } = new RemoteClient("ServerUrl");
    }
}
