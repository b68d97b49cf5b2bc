/*
 * Closes the shared generic activity base over this app's Factory, eViewKind, DatabaseManager,
 * LogManager and Guid types, and gives it the toolbar id, the factory singleton and the sync
 * progress-bar id. Every activity in the app derives from it through its own subclasses.
 */
using System;
using Android.OS;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class ActivityBase<TView, TViewModel> : ActivityBase<TView, TViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid> where TView : ActivityBase<TView, TViewModel> where TViewModel : Selvolia.Mobile.Common.Core.ViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>, new()
    {
        protected override int ToolbarId => Resource.Id.toolbar;

        protected override Factory Factory => Factory.Singleton;
        protected override int SyncProgressBarId
        {
            get
            {
                return Resource.Id.pbSyncLoader;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
