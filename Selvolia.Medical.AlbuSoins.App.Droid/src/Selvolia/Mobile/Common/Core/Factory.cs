namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// The app's services; the platform's factory subclass fills them and sets Singleton.
    /// </summary>
    public abstract class Factory<TFactory, TViewKind, TDb, TLog, TKey>
        where TFactory : Factory<TFactory, TViewKind, TDb, TLog, TKey>
    {
        public static TFactory Singleton { get; protected set; }

        public Binder Binder { get; protected set; }
        public Navigator<TViewKind> Navigator { get; protected set; }
        public TDb DatabaseManager { get; protected set; }
        public TLog LogManager { get; protected set; }
        public UIHelper UIHelper { get; protected set; }
        public DeviceManager DeviceManager { get; protected set; }
    }
}
