using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Android.App;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoins.App.Droid;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro;
using Selvolia.Mobile.Common.Core;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>A patient's timeline synced with the server: pulled on opening, pushed on leaving (paid only).</summary>
    [Collection(AppCollection.Name)]
    public class SyncTests : AppTests
    {
        public SyncTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>A note added while the timeline is under another screen, as the add screens do.</summary>
        private static Evenement AddNote(Phone _phone, string _text)
        {
            _phone.Send("tap btSeePatient");
            // Any patient named "Exemple" is skipped, so the note goes to the patient the test
            // created. The row is written straight into the database while the timeline sits under
            // the patient screen.
            Evenement note = Phone.Note(_phone.Db.Table<Patient>().First(p => p.Nom != "Exemple").PatientId, _text);
            _phone.Db.Insert(note);
            _phone.Send("back");
            return note;
        }

        /// <summary>
        /// Both phones are paid, since without the network version the timeline sends the server
        /// nothing.
        /// </summary>
        [Fact]
        public void A_note_added_on_one_device_is_pulled_by_another_opening_the_timeline()
        {
            string login = NewLogin();
            Evenement note;
            using (var first = new Phone(server.Url, true))
            {
                SignUp(first, login);
                first.NewPatient("Dupont");
                note = AddNote(first, "Pansement refait");
                Assert.Contains("\"Pansement refait\"", first.Screen);
                // Leaving the timeline starts the push in the background, so the test polls the
                // note's status until it reads Synced.
                first.Send("back");
                first.Until(() => first.Db.Find<Evenement>(note.EvenementId).SyncStatus == eSyncStatus.Synced);
            }

            // The second phone gets a fresh data folder, so the note can only reach it from the
            // server.
            using var second = new Phone(server.Url, true);
            LogIn(second, login);
            // The patient reached this device as sharing does: the timeline pull brings its entries.
            second.Db.Insert(new Patient { PatientId = note.PatientId, Nom = "Dupont", SyncStatus = eSyncStatus.Synced });
            second.Send("tap btPatients");
            // A failed pull offers to try again, which pulls once the server answers; the pulled note
            // reaches the list on the UI thread only.
            SettingsStore.Set("ServerUrl", "http://127.0.0.1:1");
            second.Send("rowtap rvPatients 0 flPatient");
            second.Until(() => AndroidHost.Snackbars.LastOrDefault()?.ActionText == "Réessayer");
            SettingsStore.Set("ServerUrl", server.Url);
            // The thread id of every change to the timeline items is recorded while the retry
            // runs.
            var threads = new List<int>();
            using (((TimelineActivity)AndroidHost.Current).ViewModel.Items.Changed.Subscribe(c => threads.Add(Environment.CurrentManagedThreadId)))
            {
                // The snackbar command taps its action, which pulls again now that ServerUrl
                // points back at the server.
                second.Send("snackbar");
                second.Until(() => second.Send("screen").Contains("\"Pansement refait\""));
            }
            // Every change was raised on this test's thread, the one that sends the commands.
            Assert.All(threads, t => Assert.Equal(Environment.CurrentManagedThreadId, t));
            DateTime? pulled = second.Db.Find<Patient>(note.PatientId).LastSyncDateData;
            Assert.NotNull(pulled);

            // Reopening the timeline pulls again, which moves the patient's last sync date past
            // the first pull.
            second.Send("back");
            second.Send("rowtap rvPatients 0 flPatient");
            second.Until(() => second.Db.Find<Patient>(note.PatientId).LastSyncDateData > pulled);
        }

        [Fact]
        public void Without_the_network_version_the_timeline_sends_the_server_nothing()
        {
            // Port 0 lets the system pick a free port. Pointing ServerUrl at this listener makes
            // any connection from the app show up as an accepted client.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using var phone = new Phone(server.Url, false);
                SignUp(phone, NewLogin());
                // The switch comes only after sign-up, which needs the real server.
                SettingsStore.Set("ServerUrl", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                phone.NewPatient("Dupont");
                Evenement note = AddNote(phone, "Pansement refait");
                phone.Send("back");
                // No connection arrives within one second of leaving the timeline, and the note
                // stays unsynced.
                Assert.False(listener.AcceptTcpClientAsync().Wait(1000));
                Assert.Equal(eSyncStatus.None, phone.Db.Find<Evenement>(note.EvenementId).SyncStatus);

                // A routine saved is sent, and nothing else of the timeline.
                SettingsStore.Set("ServerUrl", server.Url);
                phone.Send("rowtap rvPatients 0 flPatient");
                phone.Send("menu Créer une routine");
                phone.Send("rowtap rvTimeline 1 flTimeline");
                phone.Send("menu Suivant");
                phone.Send("type edtConstanteName Toilette");
                phone.Send("tap flSave");
                phone.Send("back");
                // Single() also checks that exactly one routine was saved.
                phone.Until(() => phone.Db.Table<Sequence>().Single().SyncStatus == eSyncStatus.Synced);
                Assert.Equal(eSyncStatus.None, phone.Db.Find<Evenement>(note.EvenementId).SyncStatus);
                Assert.Equal(eSyncStatus.None, phone.Db.Find<Patient>(note.PatientId).SyncStatus);
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The pull reports through a callback, which completes the TaskCompletionSource. The test
        /// fails if that takes more than 30 seconds.
        /// </summary>
        private static TimelinePullResult Pull(Guid _patientId, DateTime? _lastSync)
        {
            var done = new TaskCompletionSource<TimelinePullResult>();
            SynchronizerManager.New().TimelinePull(_patientId, done.SetResult, _lastSync);
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(30)));
            return done.Task.Result;
        }

        /// <summary>
        /// The result is read as soon as TimelinePush returns.
        /// </summary>
        private static void Push(Guid _patientId)
        {
            SyncResult pushed = null;
            SynchronizerManager.New().TimelinePush(_patientId, r => pushed = r);
            Assert.True(pushed.IsSuccess, pushed.Message);
        }

        [Fact]
        public void Pulls_page_by_100_and_bring_only_what_other_devices_changed_and_this_one_has_not_saved()
        {
            // The first phone's folder outlives both of its Phones, so the same database can be
            // opened again later; it is deleted in the finally.
            string firstData = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
            var patient = new Patient { PatientId = Guid.NewGuid(), Nom = "Dupont" };
            try
            {
                using (var first = new Phone(server.Url, true, firstData))
                {
                    first.Db.Insert(patient);
                    // 150 notes are more than one page of 100, so the push and the pull must go
                    // past the first page.
                    first.Db.InsertAll(Enumerable.Range(0, 150).Select(i => Phone.Note(patient.PatientId, "Note " + i)));
                    Push(patient.PatientId);
                    Assert.Empty(first.Db.LoadObjectsToPush<Evenement>());
                }

                using (var second = new Phone(server.Url, true))
                {
                    TimelinePullResult pulled = Pull(patient.PatientId, null);
                    Assert.Equal(150, pulled.Items.Count(i => i.Value == eSyncAction.Added));
                    Assert.Equal(eSyncStatus.Synced, second.Db.Find<Patient>(patient.PatientId).SyncStatus);
                    // A second pull, even with null as _lastSync, brings nothing, because the
                    // notes are already on this phone.
                    Assert.False(Pull(patient.PatientId, null).HasData);

                    Evenement[] changed = second.Db.Table<Evenement>().Take(2).ToArray();
                    changed[0].Texte = "Note corrigée";
                    changed[0].SyncStatus = eSyncStatus.PushNeeded;
                    changed[1].SyncStatus = eSyncStatus.Deleted;
                    // One note is edited and another is marked Deleted. After the push, 150 − 1 =
                    // 149 rows remain, so the deleted row is removed locally.
                    second.Db.UpdateAll(changed);
                    Push(patient.PatientId);
                    Assert.Equal(149, second.Db.Table<Evenement>().Count());
                }

                // The first phone reopens its own data unpaid, yet the direct pull still runs. It
                // brings only the two changes made on the second phone, in that order, and not the
                // 148 notes it already holds.
                using (var first = new Phone(server.Url, false, firstData))
                {
                    TimelinePullResult pulled = Pull(patient.PatientId, null);
                    Assert.Equal(new[] { eSyncAction.Updated, eSyncAction.Deleted }, pulled.Items.Values);
                    Assert.Equal("Note corrigée", pulled.Items.Keys.First().Texte);
                    Assert.Equal(149, first.Db.Table<Evenement>().Count());
                    DateTime? lastSync = first.Db.Find<Patient>(patient.PatientId).LastSyncDateData;
                    Assert.NotNull(lastSync);

                    // A pull that fails leaves LastSyncDateData as it was, so the next pull starts
                    // from the same date.
                    SettingsStore.Set("ServerUrl", "http://127.0.0.1:1");
                    TimelinePullResult failed = Pull(patient.PatientId, lastSync);
                    Assert.False(failed.IsSuccess);
                    Assert.Contains("HttpRequestException", failed.Message);
                    Assert.Equal(lastSync, first.Db.Find<Patient>(patient.PatientId).LastSyncDateData);
                }
            }
            finally
            {
                DeleteData(firstData);
            }
        }
    }
}
