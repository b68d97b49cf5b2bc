namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A list whose header rows stay at the top while the rows under them scroll.
    /// </summary>
    public interface IStickyHeaderHandler
    {
        bool IsSticky(int _position);
    }
}
