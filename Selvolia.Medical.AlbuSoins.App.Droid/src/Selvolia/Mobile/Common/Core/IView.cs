namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// A screen of the app (the platform's activity base implements it).
    /// </summary>
    public interface IView<TFactory, TViewKind, TDb, TLog, TKey>
    {
    }
}
