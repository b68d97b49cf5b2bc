// Stands in for the app's server: the sync routes {Entity}/GetPullDatas, {Entity}/Push and {Entity}/Discharge, for
// any entity name. It keeps the last JSON pushed of each row with a version (a server-wide change counter), and sends
// a device, 100 a page, the rows of a patient that other devices changed since its last sync and it has not
// discharged at that version yet, with the author and vital sign rows (pushed with no patient) of each account that
// pushed rows of that patient.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Selvolia.Medical.Contract;
using Selvolia.Medical.Server;
using SQLite;

namespace Server
{
    /// <summary>The sync routes, for any entity name: pull the rows other devices changed, push rows, and discharge the rows a device saved.</summary>
    public static class SyncRoutes
    {
        private const int PageSize = 100;
        /// <summary>The app's eSyncStatus.Deleted.</summary>
        private const int SyncStatusDeleted = 3;
        private static readonly object pushLock = new object();

        public static void Map(WebApplication _app, SQLiteConnection _db)
        {
            _db.CreateTable<SyncRow>();
            _db.CreateTable<SyncDischarge>();
            _app.MapPost("{entity}/GetPullDatas", (string entity, SyncBody _body) =>
            {
                SyncContext context = _body._context;
                List<SyncRow> rows = _db.Query<SyncRow>("SELECT r.* FROM SyncRow r LEFT JOIN SyncDischarge d ON d.DeviceId = ? AND d.RowKey = r.Key "
                    + "WHERE r.Entity = ? AND r.DeviceId <> ? AND (d.Version IS NULL OR d.Version < r.Version) AND ((r.PatientId = ? AND r.ChangedAt > ?) "
                    + "OR (r.Entity IN ('Auteur', 'Constante') AND EXISTS (SELECT 1 FROM SyncRow w WHERE w.PatientId = ? AND w.UserId = r.UserId))) AND "
                    + string.Format(ShareRoutes.ReadRule, "?", "?") + " ORDER BY r.Version LIMIT ?",
                    context.DeviceId, entity, context.DeviceId, context.PatientId, context.LastSyncDate ?? DateTime.MinValue, context.PatientId, context.PatientId, context.UserId, context.PatientId, context.UserId, PageSize + 1);
                var page = new PullResult { SplitStatus = rows.Count > PageSize ? eSplitStatus.Partial : eSplitStatus.Complete };
                page.Items.AddRange(rows.Take(PageSize).Select(r => new PulledRow { Id = r.Id, Version = r.Version, Entity = JsonDocument.Parse(r.Json).RootElement }));
                return Answer.Ok(page);
            });
            _app.MapPost("{entity}/Push", (string entity, SyncBody _body) =>
            {
                SyncContext context = _body._context;
                var answer = new PushResult();
                lock (pushLock)
                {
                    long version = _db.ExecuteScalar<long>("SELECT IFNULL(MAX(Version), 0) FROM SyncRow");
                    _db.RunInTransaction(() =>
                    {
                        foreach (JsonElement item in _body._items)
                        {
                            var row = new SyncRow
                            {
                                Entity = entity, Id = item.GetProperty("Id").GetGuid(), PatientId = context.PatientId, UserId = context.UserId, DeviceId = context.DeviceId,
                                Json = item.GetRawText(), Deleted = item.GetProperty("SyncStatus").GetInt32() == SyncStatusDeleted, Version = ++version, ChangedAt = DateTime.UtcNow
                            };
                            row.Key = entity + "/" + row.Id;
                            _db.InsertOrReplace(row);
                            answer.Items.Add(new SyncRef { Id = row.Id, Version = row.Version });
                        }
                    });
                }
                return Answer.Ok(answer);
            });
            _app.MapPost("{entity}/Discharge", (string entity, SyncBody _body) =>
            {
                var answer = new DischargeResult();
                _db.RunInTransaction(() =>
                {
                    foreach (SyncRef item in _body.itemsToDischarge)
                    {
                        _db.Execute("INSERT INTO SyncDischarge (DeviceId, RowKey, Version) VALUES (?, ?, ?) "
                            + "ON CONFLICT (DeviceId, RowKey) DO UPDATE SET Version = MAX(Version, excluded.Version)", _body._context.DeviceId, entity + "/" + item.Id, item.Version);
                        answer.Items.Add(item);
                    }
                });
                return Answer.Ok(answer);
            });
        }

        /// <summary>The bodies the app sends: { _context }, { _context, _items }, { _context, itemsToDischarge }.</summary>
        public class SyncBody
        {
            public SyncContext _context { get; set; }
            public List<JsonElement> _items { get; set; }
            public List<SyncRef> itemsToDischarge { get; set; }
        }

        /// <summary>Who syncs what: the account, the device, the patient and the device's last sync date.</summary>
        public class SyncContext
        {
            public Guid UserId { get; set; }
            public Guid DeviceId { get; set; }
            public Guid PatientId { get; set; }
            public DateTime? LastSyncDate { get; set; }
        }

        /// <summary>A row's version: what a push stored, what a device discharges.</summary>
        public class SyncRef
        {
            public Guid Id { get; set; }
            public long Version { get; set; }
        }

        /// <summary>A pulled row: its id and version, with the entity's JSON as last pushed.</summary>
        public class PulledRow : SyncRef
        {
            public JsonElement Entity { get; set; }
        }

        /// <summary>A page of pulled rows, partial when more remain.</summary>
        public class PullResult : Result<PulledRow>
        {
        }

        /// <summary>The id and version the server stored for each row pushed.</summary>
        public class PushResult : Result<SyncRef>
        {
        }

        /// <summary>The row versions the server recorded as saved by the device.</summary>
        public class DischargeResult : Result<SyncRef>
        {
        }

        /// <summary>The last state pushed of an entity's row, Key being "Entity/Id".</summary>
        public class SyncRow
        {
            [PrimaryKey]
            public string Key { get; set; }
            public string Entity { get; set; }
            public Guid Id { get; set; }
            [Indexed]
            public Guid PatientId { get; set; }
            public Guid UserId { get; set; }
            public Guid DeviceId { get; set; }
            public string Json { get; set; }
            public bool Deleted { get; set; }
            public long Version { get; set; }
            public DateTime ChangedAt { get; set; }
        }

        /// <summary>The version of a row a device has saved.</summary>
        public class SyncDischarge
        {
            [Indexed(Name = "DeviceRow", Order = 1, Unique = true)]
            public Guid DeviceId { get; set; }
            [Indexed(Name = "DeviceRow", Order = 2, Unique = true)]
            public string RowKey { get; set; }
            public long Version { get; set; }
        }
    }
}
