/*
 * Base of the app's service container. The constructor records the edition marks and creates the
 * platform-neutral services. InAppManager has a protected setter, so only a subclass can provide
 * it.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The app's services. Builds the platform-neutral ones; the platform's subclass sets Navigator,
    /// UIHelper, DeviceManager and InAppManager, then Singleton.
    /// </summary>
    public abstract class Factory : Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        protected Factory(eSoftwareMark _softwareMark, eSubSoftwareMark _subSoftwareMark)
        {
            SoftwareMark = _softwareMark;
            SubSoftwareMark = _subSoftwareMark;
            Binder = new Binder();
            DatabaseManager = new DatabaseManager();
            // The log manager gets the same database manager instance, so errors are written to
            // the app's own database.
            LogManager = new LogManager(DatabaseManager);
            Bindings = new Bindings();
            RemoteManager = new RemoteManager();
        }

        public eSoftwareMark SoftwareMark { get; }
        public eSubSoftwareMark SubSoftwareMark { get; }
        public Bindings Bindings { get; }
        public RemoteManager RemoteManager { get; }
        public InAppManager InAppManager { get; protected set; }
    }
}
