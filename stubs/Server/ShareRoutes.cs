// Stands in for the app's server: the sharing and import routes. A share is a set of patients an account makes
// available; an account that receives it (by its id, from the QR code) may then pull those patients' rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using SQLite;

namespace Server
{
    /// <summary>The sharing routes: create a share of patients, receive one, and list the patients an account received or pushed.</summary>
    public static class ShareRoutes
    {
        public static void Map(WebApplication _app, SQLiteConnection _db)
        {
            _db.CreateTable<SharedPatient>();
            _db.CreateTable<ShareReceipt>();
            _app.MapPost("Share/Create", (ShareBody _body) =>
            {
                if (_body.PatientIds == null || _body.PatientIds.Count == 0 || _body.PatientIds.Any(p => !MayRead(_db, _body.UserId, p)))
                    return Answer.Refuse(StatusCodes.Status403Forbidden, "Ces patients ne peuvent pas être partagés.");
                var share = new { ShareId = Guid.NewGuid() };
                _db.InsertAll(_body.PatientIds.Distinct().Select(p => new SharedPatient { Key = share.ShareId + "/" + p, ShareId = share.ShareId, PatientId = p, UserId = _body.UserId }));
                return Answer.Ok(share);
            });
            _app.MapPost("Share/Receive", (ShareBody _body) =>
            {
                if (_db.ExecuteScalar<int>("SELECT COUNT(*) FROM SharedPatient WHERE ShareId = ?", _body.ShareId) == 0)
                    return Answer.Refuse(StatusCodes.Status404NotFound, "Ce partage n'existe pas.");
                _db.InsertOrReplace(new ShareReceipt { Key = _body.ShareId + "/" + _body.UserId, ShareId = _body.ShareId, UserId = _body.UserId });
                return Answer.Ok(Patients(_db, "SELECT PatientId FROM SharedPatient WHERE ShareId = ?", _body.ShareId));
            });
            _app.MapPost("Share/Received", (ShareBody _body) => Answer.Ok(Patients(_db,
                "SELECT p.PatientId FROM SharedPatient p JOIN ShareReceipt s ON s.ShareId = p.ShareId WHERE s.UserId = ?", _body.UserId)));
            _app.MapPost("Share/AccountPatients", (ShareBody _body) => Answer.Ok(Patients(_db, "SELECT PatientId FROM SyncRow WHERE UserId = ?", _body.UserId)));
        }

        /// <summary>An account reads a patient whose rows it pushed, or that a share it received holds.</summary>
        public const string ReadRule = "(EXISTS (SELECT 1 FROM SyncRow o WHERE o.PatientId = {0} AND o.UserId = {1}) OR EXISTS (SELECT 1 FROM SharedPatient p "
            + "JOIN ShareReceipt s ON s.ShareId = p.ShareId WHERE p.PatientId = {0} AND s.UserId = {1}))";

        private static bool MayRead(SQLiteConnection _db, Guid _userId, Guid _patientId)
        {
            return _db.ExecuteScalar<int>("SELECT " + string.Format(ReadRule, "?", "?"), _patientId, _userId, _patientId, _userId) == 1;
        }

        /// <summary>The last card pushed of the patients the query names, those not deleted.</summary>
        private static List<JsonElement> Patients(SQLiteConnection _db, string _patientIdQuery, object _queryArg)
        {
            return _db.Query<SyncRoutes.SyncRow>("SELECT * FROM SyncRow WHERE Entity = 'Patient' AND Deleted = 0 AND PatientId IN (" + _patientIdQuery + ")", _queryArg)
                    .Select(r => JsonDocument.Parse(r.Json).RootElement).ToList();
        }

        /// <summary>The body the app sends to the sharing routes: the account, the share and the patients shared.</summary>
        public class ShareBody
        {
            public Guid UserId { get; set; }
            public Guid ShareId { get; set; }
            public List<Guid> PatientIds { get; set; }
        }

        /// <summary>A patient of a share, Key being "ShareId/PatientId".</summary>
        public class SharedPatient
        {
            [PrimaryKey]
            public string Key { get; set; }
            [Indexed]
            public Guid ShareId { get; set; }
            [Indexed]
            public Guid PatientId { get; set; }
            public Guid UserId { get; set; }
        }

        /// <summary>An account that received a share, Key being "ShareId/UserId".</summary>
        public class ShareReceipt
        {
            [PrimaryKey]
            public string Key { get; set; }
            public Guid ShareId { get; set; }
            [Indexed]
            public Guid UserId { get; set; }
        }
    }
}
