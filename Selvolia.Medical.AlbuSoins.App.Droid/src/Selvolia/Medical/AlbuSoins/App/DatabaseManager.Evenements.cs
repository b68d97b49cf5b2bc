using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The timelines' entries. An entry the server never had is changed or deleted in place; one it
    /// has is kept until the change is sent (Deleted, or archived and replaced by a copy).
    /// </summary>
    public partial class DatabaseManager
    {
        public List<Constante> GetConstantes()
        {
            return Table<Constante>().OrderBy(c => c.Nom).ToList();
        }

        /// <summary>
        /// The patient's shown entries that pass the filter, the latest first.
        /// </summary>
        public List<Evenement> GetEvenements(Guid _patientId, Expression<Func<Evenement, bool>> _filter)
        {
            return Table<Evenement>().Where(e => e.PatientId == _patientId && !e.Archive && e.SyncStatus != eSyncStatus.Deleted)
                .Where(_filter).OrderByDescending(e => e.DateCreation).ToList();
        }

        public Evenement GetCurrentPinnedEvent(Guid _patientId)
        {
            return GetEvenements(_patientId, e => e.Epingle).FirstOrDefault();
        }

        public Evenement DeleteEvenement(Guid _evenementId)
        {
            var evenement = Find<Evenement>(_evenementId);
            if (evenement.SyncStatus == eSyncStatus.None)
            {
                Delete(evenement);
            }
            else
            {
                evenement.SyncStatus = eSyncStatus.Deleted;
                Update(evenement);
            }
            return evenement;
        }

        /// <summary>
        /// Moves the entry to that date; gives the id of the entry shown now (its own, or its
        /// copy's when the server has the entry), null when the date does not change.
        /// </summary>
        public Guid? UpdateEvenement(Evenement _evenement, DateTime _date)
        {
            if (_evenement.DateCreation == _date)
            {
                return null;
            }
            if (_evenement.SyncStatus == eSyncStatus.None)
            {
                _evenement.DateCreation = _date;
                _evenement.DateModifiee = true;
                Update(_evenement);
                return _evenement.EvenementId;
            }
            Evenement copy = _evenement.CopyAt(_date);
            RunInTransaction(() =>
            {
                _evenement.Archive = true;
                _evenement.Epingle = false;
                _evenement.SyncStatus = eSyncStatus.PushNeeded;
                Update(_evenement);
                Insert(copy);
                Execute("UPDATE SuiviPlaie SET EvenementId = ? WHERE EvenementId = ?", copy.EvenementId, _evenement.EvenementId);
            });
            return copy.EvenementId;
        }

        /// <summary>
        /// The rows of T the server does not have as they are here.
        /// </summary>
        public List<T> LoadObjectsToPush<T>() where T : IEntitySync, new()
        {
            return Query<T>($"SELECT * FROM {GetMapping<T>().TableName} WHERE SyncStatus <> ?", eSyncStatus.Synced);
        }
    }
}
