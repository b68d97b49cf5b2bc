using System.Linq;
using System.Threading.Tasks;
using Selvolia.Data.Entity;
using Selvolia.Data.SQlite.Query;
using Selvolia.Medical.AlbuSoins.App.Common.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects.Requests;
using Selvolia.Medical.AlbuSoinsV2.Objects.Synchro;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    /// <summary>
    /// Syncs one table in a patient's sync: the server's pages carry the rows with their versions, which are
    /// discharged once saved; the rows pushed are the context patient's when the table has a patient column.
    /// </summary>
    class PatientEntitySynchronizer<TEntity> : Synchronizer<WithPatientSyncContext, TEntity, PullInfo<TEntity>, DischargeItem> where TEntity : class, IEntitySync, new()
    {
        public PatientEntitySynchronizer(string _patientColumn)
        {
            PushQueryBuilder = new PushQueryBuilder<WithPatientSyncContext, TEntity>(_patientColumn, c => c.PatientId);
        }

        protected override PushQueryBuilder<WithPatientSyncContext, TEntity> PushQueryBuilder { get; }

        protected override async Task SaveToSynchronize(WithPatientSyncContext _context, PullInfo<TEntity> _data)
        {
            await SaveEntities(_context, _data.Items.Select(i => i.Entity).ToList());
        }

        protected override DischargeItem[] GetDischargeItems(PullInfo<TEntity> _data)
        {
            return _data.Items.Select(i => new DischargeItem { Id = i.Id, Version = i.Version }).ToArray();
        }

        protected override bool IsPullDataEmpty(PullInfo<TEntity> _data)
        {
            return !_data.HasUpdate;
        }

        protected override bool IsPullDataRemaining(PullInfo<TEntity> _data)
        {
            return _data.SplitStatus == eSplitStatus.Partial;
        }
    }
}
