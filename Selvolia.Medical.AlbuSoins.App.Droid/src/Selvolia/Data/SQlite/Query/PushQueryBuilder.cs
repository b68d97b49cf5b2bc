using System;
using Selvolia.Data.Entity;

namespace Selvolia.Data.SQlite.Query
{
    /// <summary>
    /// The query of a table's rows still to send to the server (not Synced), restricted to the context's owner
    /// (its value in the given column) when a column is given.
    /// </summary>
    public class PushQueryBuilder<TContext, TEntity> where TEntity : IEntitySync
    {
        private readonly string ownerColumn;
        private readonly Func<TContext, object> ownerValue;

        public PushQueryBuilder(string _ownerColumn = null, Func<TContext, object> _ownerValue = null)
        {
            ownerColumn = _ownerColumn;
            ownerValue = _ownerValue;
        }

        public string BuildQuery(TContext _context, out object[] _args)
        {
            string query = $"SELECT * FROM {typeof(TEntity).Name} WHERE SyncStatus <> ?";
            if (ownerColumn == null)
            {
                _args = new object[] { eSyncStatus.Synced };
                return query;
            }
            _args = new object[] { eSyncStatus.Synced, ownerValue(_context) };
            return query + $" AND {ownerColumn} = ?";
        }
    }
}
