namespace Selvolia.Mobile.Common.Core.DataAccess.Remote
{
    /// <summary>
    /// The server's answer: { "Data": ..., "Message": ... }.
    /// </summary>
    public class RemoteResult<T>
    {
        public T Data { get; set; }
        public string Message { get; set; }
    }
}
