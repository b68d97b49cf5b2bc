/*
 * Keeps, in a dictionary the caller passes in and reads afterwards, what the patient sync did
 * locally to each timeline entry: added, updated or deleted. The base synchronizer gets the
 * PatientId column, so pushed rows are limited to the context patient. Each hook overwrites the
 * entry's value, so an entry touched twice keeps only the latest action.
 */
using System.Collections.Generic;
using Selvolia.Medical.AlbuSoins.App.Common.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    /// <summary>
    /// The patient's events, noting what the pull did to each so the timeline can redraw them.
    /// </summary>
    class EvenementSynchronizer : PatientEntitySynchronizer<Evenement>
    {
        /// <summary>
        /// Shared with the caller, not copied. Evenement does not override equality, so entries are
        /// keyed by instance.
        /// </summary>
        private readonly Dictionary<Evenement, eSyncAction> actions;

        public EvenementSynchronizer(Dictionary<Evenement, eSyncAction> _actions) : base(nameof(Evenement.PatientId))
        {
            actions = _actions;
        }

        protected override void OnDbAdded(WithPatientSyncContext _context, Evenement _entity)
        {
            actions[_entity] = eSyncAction.Added;
        }

        protected override void OnDbUpdated(WithPatientSyncContext _context, Evenement _entity)
        {
            actions[_entity] = eSyncAction.Updated;
        }

        protected override void OnDbDeleted(WithPatientSyncContext _context, Evenement _entity)
        {
            actions[_entity] = eSyncAction.Deleted;
        }
    }
}
