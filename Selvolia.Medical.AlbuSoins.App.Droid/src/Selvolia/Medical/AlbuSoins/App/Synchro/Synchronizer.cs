/*
 * Generic two-way sync for one entity type against the remote API. Synchronize pulls first and
 * then pushes, as the context flags allow. A pull fetches a page, lets the subclass save it, asks
 * the server to discharge the handled items, and repeats while the subclass reports more data. A
 * push reads pending rows with the subclass's query, sends them in batches of 100, and then marks
 * each row Synced or deletes it locally. The local database, the remote manager and the log come
 * from Factory.Singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selvolia.Data.Entity;
using Selvolia.Data.SQlite.Query;
using Selvolia.Medical.AlbuSoins.App.Common.Synchro;
using Selvolia.Medical.AlbuSoins.App.Extensions;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Objects.Requests;
using Selvolia.Medical.AlbuSoinsV2.Objects.Synchro;
using Selvolia.Medical.Mobile.WebApi.Core.Launcher;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.DataAccess.Remote;

namespace Selvolia.Medical.AlbuSoins.App.Synchro {
    abstract class Synchronizer<TContext, TEntity, TPullInfo, TDischarge> where TContext : WithPatientSyncContext where TEntity : class, IEntitySync, new() where TPullInfo : class {
        /// <summary>
        /// Pull runs before Push, so rows received from the server are merged before local changes
        /// are sent.
        /// </summary>
        public async Task Synchronize(TContext _context) {
            if (_context.Pull) {
                await Pull(_context);
            }

            if (_context.Push) {
                await Push(_context);
            }
        }

        /// <summary>
        /// Endpoints come from the entity type's name. For an entity class Foo they are
        /// "Foo/GetPullDatas", "Foo/Push" and "Foo/Discharge".
        /// </summary>
        string PullUrl => $"{typeof(TEntity).Name}/GetPullDatas";
        string PushUrl => $"{typeof(TEntity).Name}/Push";
        string DischargeUrl => $"{typeof(TEntity).Name}/Discharge";

        /// <summary>
        /// Calls itself recursively until the subclass reports empty data or no remaining data. An
        /// empty first page ends the pull at once.
        /// </summary>
        protected async Task Pull(TContext _context) {
            var pullResult = await Factory.Singleton.RemoteManager.AlbuSoins.GetItem<TPullInfo>(PullUrl, new { _context });
            if (!IsPullDataEmpty(pullResult.Data)) {
                await TreatPullData(_context, pullResult.Data);
                if (IsPullDataRemaining(pullResult.Data)) {
                    await Pull(_context);
                }
            }
        }

        /// <summary>
        /// Save, then discharge, then the hook. The discharge call tells the server which items
        /// were handled, and its returned data is not used.
        /// </summary>
        public virtual async Task TreatPullData(TContext _context, TPullInfo _data) {
            await SaveToSynchronize(_context, _data);
            if (!DebugConfig.DisableDischarge) {
                var itemsToDischarge = GetDischargeItems(_data);
                await Factory.Singleton.RemoteManager.AlbuSoins.GetItem<TPullInfo>(DischargeUrl, new { _context, itemsToDischarge });
            }

            await OnPullDataTreated(_context, _data);
        }

        public virtual async Task OnPullDataTreated(TContext _context, TPullInfo _data) {
            await Task.Run(() => { });
        }

        /// <summary>
        /// Merges pulled items into the local table inside one transaction. An empty list does
        /// nothing.
        /// </summary>
        protected async Task SaveEntities(TContext _context, IEnumerable<TEntity> _items) {
            await Task.Run(() => {
                if(_items.Count() > 0) {
                    var manager = Factory.Singleton.DatabaseManager;

                    var guids = _items.Select(i => i.Id).ToArray();
                    // Loads the existing rows in one query. The table is the type name and the key
                    // column is the type name plus "Id". The ids are joined into a quoted,
                    // comma-separated IN list.
                    var dbEntities = manager.Query<TEntity>($"SELECT * FROM {typeof(TEntity).Name} WHERE {typeof(TEntity).Name}Id IN ({guids.ToString(",", "'{0}'")})").ToDictionary(e => e.Id);

                    manager.RunInTransaction(() => {
                        foreach(var item in _items) {
                            var dbItem = dbEntities.ContainsKey(item.Id) ? dbEntities[item.Id] : null;

                            // An item existing locally and marked Deleted is removed. An existing
                            // item is otherwise updated. A new item is inserted unless it is
                            // marked Deleted, and then it is ignored.
                            if(dbItem != null && item.SyncStatus == eSyncStatus.Deleted) {
                                DeleteEntityFromDatabase(_context, manager, item);
                            }
                            else if(dbItem != null) {
                                item.SyncStatus = eSyncStatus.Synced;
                                // A failed update is logged and rethrown, so the batch rolls back
                                // and is not discharged.
                                try {
                                    manager.Update(item);
                                }
                                catch(Exception e) {
                                    Factory.Singleton.LogManager.AddError(e);
                                    throw;
                                }
                                OnDbUpdated(_context, item);
                            }
                            else if(item.SyncStatus != eSyncStatus.Deleted) {
                                item.SyncStatus = eSyncStatus.Synced;
                                try {
                                    // As with updates, a failed insert is logged and rethrown,
                                    // which rolls back the transaction.
                                    manager.Insert(item);
                                }
                                catch(Exception e) {
                                    Factory.Singleton.LogManager.AddError(e);
                                    throw;
                                }
                                OnDbAdded(_context, item);
                            }
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Virtual, so subclasses can delete related data. Both pull and push call it, and it fires
        /// OnDbDeleted.
        /// </summary>
        protected virtual void DeleteEntityFromDatabase(TContext _context, DatabaseManager _manager, TEntity entity) {
            _manager.Delete(entity);
            OnDbDeleted(_context, entity);
        }

        protected virtual void OnDbAdded(TContext _context, TEntity _entity) {
        }



        protected virtual void OnDbUpdated(TContext _context, TEntity _entity) {
        }

        protected virtual void OnDbDeleted(TContext _context, TEntity _entity) {
        }

        /// <summary>
        /// Runs the subclass query with its arguments and removes duplicates by Id.
        /// </summary>
        public virtual List<TEntity> GetItemsToPush(TContext _context) {

            var manager = Factory.Singleton.DatabaseManager;

            var cmd = PushQueryBuilder.BuildQuery(_context, out object[] args);

            try {
                var items = manager.Query<TEntity>(cmd, args);
                items = items.Distinct(i => i.Id).ToList();
                if(items.Count > 0) {
                    foreach(var item in items) {
                        // The change from None to PushNeeded happens only on the returned objects.
                        // It is not written to the database here.
                        if(item.SyncStatus == eSyncStatus.None) {
                            item.SyncStatus = eSyncStatus.PushNeeded;
                        }
                    }
                }
                return items;
            }
            catch(Exception e) {
                // Wraps any query failure with the SQL text and its arguments, one per line, to
                // help diagnose it.
                throw new Exception($"La requête suivante a échoué : {cmd}\nArguments :\n{args.ToString("\n")}",e);
            }
        }

        /* Push */

        protected abstract PushQueryBuilder<TContext, TEntity> PushQueryBuilder { get; }

        protected virtual async Task Push(TContext _context) {

            var items = GetItemsToPush(_context);
            // Batch i covers items 100*i to 100*i+99. With 250 items, batch 2 takes the last 50.
            var numberOfRequests = NetworkHelper.GetNumberOfRequests(items, _numberPerRequest: 100);
            for(int i = 0; i < numberOfRequests; i++) {
                var subItems = items.Skip(100 * i).Take(100);
                await PushEntities(_context, subItems);
            }
        }

        protected virtual async Task PushEntities(TContext _context, IEnumerable<TEntity> _items) {
            // Local state changes only after the server call succeeds. If the call throws, this
            // batch and any later ones stay pending.
            await PushToServer(_context, _items);

            // If the remote push succeeded, change state
            var manager = Factory.Singleton.DatabaseManager;
            manager.RunInTransaction(() => {
                foreach(var item in _items) {
                    if(item.SyncStatus == eSyncStatus.Deleted) {
                        DeleteEntityFromDatabase(_context, manager, item);
                    }
                    else {
                        item.SyncStatus = eSyncStatus.Synced;
                        try {
                            manager.Update(item);
                        }
                        catch(Exception e) {
                            // Unlike SaveEntities, a failed update here is only logged. The other
                            // items in the batch are still committed.
                            Factory.Singleton.LogManager.AddError(e);
                        }
                    }
                }
            });
        }

        protected virtual async Task PushToServer(TContext _context, IEnumerable<TEntity> _items) {
            // Sends the context and the batch to the entity's Push endpoint. The result is not
            // examined.
            await Factory.Singleton.RemoteManager.AlbuSoins.GetResult(PushUrl, new { _context, _items });
        }

        /* Methods to be implemented */

        protected abstract Task SaveToSynchronize(TContext _context, TPullInfo _data);

        /// <summary>
        /// Returns the items reported to the Discharge endpoint after a page is saved.
        /// </summary>
        protected abstract TDischarge[] GetDischargeItems(TPullInfo _data);

        /// <summary>
        /// A true result stops Pull before anything is saved or discharged.
        /// </summary>
        protected abstract bool IsPullDataEmpty(TPullInfo _data);

        /// <summary>
        /// A true result makes Pull fetch another page after this one is handled.
        /// </summary>
        protected abstract bool IsPullDataRemaining(TPullInfo _data);
    }
}
