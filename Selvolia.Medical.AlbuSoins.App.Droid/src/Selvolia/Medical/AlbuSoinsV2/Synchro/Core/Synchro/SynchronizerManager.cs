/*
 * Runs a patient's sync on a thread-pool task and reports the outcome through a callback, never by
 * throwing. Both entry points build one WithPatientSyncContext, mark it as pull or push, and await
 * each synchronizer on it in turn, so a table starts only after the previous one has finished. Run
 * turns success, cancellation and any other exception into flags or a message on the result before
 * calling _onDone. A pull collects the events it touched into the result's Items, while a push
 * hands its synchronizers a dictionary that nothing reads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoins.App.Common.Synchro;
using Selvolia.Medical.AlbuSoins.App.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro
{
    /// <summary>
    /// Runs a patient's timeline sync with the server in the background: its card, the authors, constant types
    /// and treatments its events name, its routines, then its events.
    /// </summary>
    public class SynchronizerManager
    {
        public static SynchronizerManager New()
        {
            return new SynchronizerManager();
        }

        /// <summary>
        /// Pulls what other devices changed since _lastSync; cancelling stops between tables. Once all is pulled,
        /// the patient's last sync date becomes the pull's start.
        /// </summary>
        public CancellationTokenSource TimelinePull(Guid _patientId, Action<TimelinePullResult> _onDone, DateTime? _lastSync)
        {
            // The source goes to the caller, but its token is only checked between synchronizers
            // and is never passed into one, so a table already running finishes. Cancelling before
            // the first check skips every table.
            var cancel = new CancellationTokenSource();
            var result = new TimelinePullResult();
            Task.Run(() => Run(result, _onDone, async () =>
            {
                // Read before any table is pulled, so the saved date is no later than the moment
                // the pull began.
                DateTime start = DateTime.UtcNow;
                var context = NewContext(_patientId, _lastSync);
                context.Pull = true;
                foreach (Func<WithPatientSyncContext, Task> synchronize in Synchronizers(result.Items))
                {
                    cancel.Token.ThrowIfCancellationRequested();
                    await synchronize(context);
                }
                // Reached only when every synchronizer ran without throwing; a cancelled or failed
                // pull leaves the patient's date unchanged.
                Factory.Singleton.DatabaseManager.Execute("UPDATE Patient SET LastSyncDateData = ? WHERE PatientId = ?", start, _patientId);
            }));
            return cancel;
        }

        /// <summary>
        /// Pushes the local changes and returns when done; without the network version, only the routines.
        /// </summary>
        public void TimelinePush(Guid _patientId, Action<SyncResult> _onDone)
        {
            // Wait blocks the calling thread until the push and _onDone have both run.
            Task.Run(() => Run(new SyncResult(), _onDone, async () =>
            {
                var context = NewContext(_patientId, null);
                context.Push = true;
                // The push gets a fresh dictionary because its result is a plain SyncResult with
                // no Items to fill.
                foreach (Func<WithPatientSyncContext, Task> synchronize in SettingsHelper.HasNetworkVersion ? Synchronizers(new Dictionary<Evenement, eSyncAction>())
                    : new Func<WithPatientSyncContext, Task>[] { new PatientEntitySynchronizer<Sequence>(nameof(Sequence.PatientId)).Synchronize })
                {
                    await synchronize(context);
                }
            })).Wait();
        }

        private static WithPatientSyncContext NewContext(Guid _patientId, DateTime? _lastSync)
        {
            // Push and Pull are set by the callers after this returns; a push passes no last sync
            // date.
            return new WithPatientSyncContext { UserId = SettingsHelper.UserId, DeviceId = SettingsHelper.DeviceId, PatientId = _patientId, LastSyncDate = _lastSync };
        }

        /// <summary>
        /// A lazy iterator: each synchronizer is created only when the loop reaches it, so a
        /// cancelled pull never builds the ones after it. Auteur and Constante get null where the
        /// others get a patient column name.
        /// </summary>
        private static IEnumerable<Func<WithPatientSyncContext, Task>> Synchronizers(Dictionary<Evenement, eSyncAction> _events)
        {
            yield return new PatientEntitySynchronizer<Patient>(nameof(Patient.PatientId)).Synchronize;
            yield return new PatientEntitySynchronizer<Auteur>(null).Synchronize;
            yield return new PatientEntitySynchronizer<Constante>(null).Synchronize;
            yield return new PatientEntitySynchronizer<Traitement>(nameof(Traitement.PatientId)).Synchronize;
            yield return new PatientEntitySynchronizer<Sequence>(nameof(Sequence.PatientId)).Synchronize;
            yield return new EvenementSynchronizer(_events).Synchronize;
        }

        /// <summary>
        /// The catch for OperationCanceledException comes first, so a cancellation sets IsCanceled
        /// and leaves Message empty; any other exception stores its full text. In both cases
        /// IsSuccess stays false. _onDone runs on the background thread, not the UI thread.
        /// </summary>
        private static async Task Run<TResult>(TResult _result, Action<TResult> _onDone, Func<Task> _sync) where TResult : SyncResult
        {
            try
            {
                await _sync();
                _result.IsSuccess = true;
            }
            catch (OperationCanceledException)
            {
                _result.IsCanceled = true;
            }
            catch (Exception e)
            {
                _result.Message = e.ToString();
            }
            _onDone(_result);
        }
    }
}
