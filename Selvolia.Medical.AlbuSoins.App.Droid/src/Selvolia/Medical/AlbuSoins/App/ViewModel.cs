using System;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Base of the app's view models.
    /// </summary>
    public abstract class ViewModel : ViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        public override void Reload()
        {
            OnReload();
        }

        /// <summary>
        /// The screen is in front again after the screen above it finished: refresh what it may
        /// have changed.
        /// </summary>
        internal virtual void OnReload()
        {
        }
    }
}
