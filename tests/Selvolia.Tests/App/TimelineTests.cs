/*
 * Tests a patient's timeline through the device shell and, once, in this process. Most tests seed
 * the device's database through OnDevice, which points HOME at the device's folder while the app's
 * DatabaseManager writes, and then go on in the shell. With the seeded data the rows are 0
 * Aujourd'hui, 1 the temperature, 2 the nurse's note, 3 Hier and 4 the colleague's note, and
 * pinning adds two rows on top. The date-change test runs a Phone with a paid store and reads the
 * activities' views and view model directly.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoins.App.Droid;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>
    /// A patient's timeline. A test writes its entries through the app's own DatabaseManager into the device's data
    /// folder, then goes on in the device shell.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class TimelineTests : AppTests
    {
        /// <summary>
        /// Every seeded time and expected date string is derived from this single value.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;

        public TimelineTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>
        /// The default status None marks the entry as never sent; Synced marks one the server
        /// already has.
        /// </summary>
        private static Evenement Note(Guid _patientId, Guid _auteurId, DateTime _date, string _text, eSyncStatus _status = eSyncStatus.None)
        {
            return new Evenement { EvenementId = Guid.NewGuid(), PatientId = _patientId, AuteurId = _auteurId, DateCreation = _date, Type = eEvenementType.Note, Texte = _text, SyncStatus = _status };
        }

        /// <summary>
        /// Patient DURAND Marie (born 02/03/1940, Lyon) with the nurse's note at 8:30 and temperature at 9:15 today, and
        /// colleague Paul Martin's note yesterday at 8:00.
        /// </summary>
        private static void AddPatient(DatabaseManager _db, Guid _patientId, Guid _userId)
        {
            // The ids are fresh on each call; the colleague is an Auteur row so the timeline can
            // name the author, and the temperature is a Constante that brings its unit.
            Guid colleague = Guid.NewGuid(), temperature = Guid.NewGuid();
            _db.Insert(new Patient { PatientId = _patientId, Nom = "Durand", Prenom = "Marie", DateNaissance = new DateTime(1940, 3, 2), Ville = "Lyon" });
            _db.Insert(new Auteur { AuteurId = colleague, FullName = "Paul Martin" });
            _db.Insert(new Constante { ConstanteId = temperature, Nom = "Température", Unite = "°C" });
            // 8.5 h gives 08:30, 9.25 h gives 09:15, and -16 h from today's midnight gives 08:00
            // yesterday.
            _db.Insert(Note(_patientId, _userId, Today.AddHours(8.5), "Pansement refait."));
            _db.Insert(new Evenement { EvenementId = Guid.NewGuid(), PatientId = _patientId, AuteurId = _userId, DateCreation = Today.AddHours(9.25), Type = eEvenementType.Constante, ConstanteId = temperature, Valeur = "37,8" });
            _db.Insert(Note(_patientId, colleague, Today.AddHours(-16), "Patiente fatiguée."));
        }

        /// <summary>Signs up nurse LOGIN, gives her DURAND Marie and opens Marie's timeline from the recent patients.</summary>
        private static string OpenTimeline(DeviceProcess _device, string _login = null)
        {
            // The seed runs while HOME is the device's folder, so SettingsHelper.UserId is the new
            // nurse's id and her entries show her login.
            OpenPatients(_device, _login, db => AddPatient(db, Guid.NewGuid(), SettingsHelper.UserId));
            // Row 0 is the sample patient, so DURAND is row 1.
            return Answer(_device, _device.Send("rowtap rvPatients 1 flPatient"));
        }

        [Fact]
        public void The_timeline_shows_the_patient_and_the_entries_by_day()
        {
            string login = NewLogin();
            using var device = new DeviceProcess(server.Url);
            string screen = OpenTimeline(device, login);
            Assert.Contains("tvwName  AppCompatTextView  \"DURAND Marie\"", screen);
            // The age comes from Patient.GetAge itself, so the expected text follows the current
            // date.
            Assert.Contains("tvwAge  AppCompatTextView  \"" + new Patient { DateNaissance = new DateTime(1940, 3, 2) }.GetAge() + "\"", screen);
            Assert.Contains("tvwCity  AppCompatTextView  \"Lyon\"", screen);
            Assert.Contains("rvTimeline[0]: \"Aujourd'hui\"\n"
                + "  rvTimeline[1]: \"Température\"  \"09:15 - " + login + "\"  \"37,8 °C\"\n"
                + "  rvTimeline[2]: \"Note\"  \"08:30 - " + login + "\"  \"Pansement refait.\"\n"
                + "  rvTimeline[3]: \"Hier\"\n"
                + "  rvTimeline[4]: \"Note\"  \"08:00 - Paul Martin\"  \"Patiente fatiguée.\"", screen);
            Assert.Contains("menu  Voir les graphiques", screen);
            Assert.DoesNotContain("vEmptyPlaceHolder", screen);
        }

        [Fact]
        public void One_entry_is_pinned_at_a_time_and_unpinned()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            // Pinning the 08:30 note adds an À la une header and the pinned entry above the days:
            // 5 rows become 7.
            string pinned = device.Send("rowtap rvTimeline 2 flTimelinePin");
            Assert.Contains("rvTimeline[0]: \"À la une\"\n  rvTimeline[1]: \"Note\"  \"Le " + Today.ToString("dd/MM/yyyy") + " à 08:30", pinned);
            Assert.Contains("rvTimeline  RecyclerView  [7 rows]", pinned);

            // With the two rows added on top, row 3 is the temperature; pinning it replaces the
            // note's pin, and the count stays at 7.
            string other = device.Send("rowtap rvTimeline 3 flTimelinePin");
            Assert.Contains("rvTimeline[1]: \"Température\"", other);
            Assert.Contains("[7 rows]", other);

            device.Send("back");
            // The pin is still there after leaving the timeline and opening it again.
            Assert.Contains("rvTimeline[1]: \"Température\"", device.Send("rowtap rvPatients 1 flPatient"));
            // Unpinning removes both added rows: back to 5.
            string unpinned = device.Send("rowtap rvTimeline 1 flTimelinePin");
            Assert.Contains("rvTimeline[0]: \"Aujourd'hui\"", unpinned);
            Assert.Contains("[5 rows]", unpinned);
            Assert.Contains("DIALOG Suppression", device.Send("rowtap rvTimeline 1 flTimelineDelete"));
        }

        [Fact]
        public void An_entry_is_deleted_once_confirmed_but_not_a_colleague_s()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            // Row 4 is the colleague's note: deleting and editing it are refused, and the message
            // names the author.
            Assert.Contains("Demandez à Paul Martin de le supprimer.", device.Send("rowtap rvTimeline 4 flTimelineDelete"));
            device.Send("dialog OK");
            Assert.Contains("Demandez à Paul Martin de modifier la date.", device.Send("rowtap rvTimeline 4 flTimelineEdit"));
            device.Send("dialog OK");

            device.Send("rowtap rvTimeline 2 flTimelinePin");
            // Once the note is pinned, row 4 is its entry under Aujourd'hui, and the confirmation
            // warns that it is pinned.
            Assert.Contains("Voulez-vous vraiment supprimer cet élément ?\\n\\nAttention, cet élément est épinglé.", device.Send("rowtap rvTimeline 4 flTimelineDelete"));
            Assert.Contains("[7 rows]", device.Send("dialog Annuler"));
            device.Send("rowtap rvTimeline 4 flTimelineDelete");
            string deleted = device.Send("dialog Supprimer");
            // Deleting it also removes the pinned header and the pinned entry: 7 rows become 4.
            Assert.Contains("[4 rows]", deleted);
            Assert.DoesNotContain("Pansement refait.", deleted);

            // Row 1 is now the temperature; deleting it leaves today empty, so the Hier header
            // comes first.
            device.Send("rowtap rvTimeline 1 flTimelineDelete");
            device.Send("dialog Supprimer");
            Assert.Contains("rvTimeline[0]: \"Hier\"", device.Send("screen"));
        }

        [Fact]
        public void Without_the_network_version_a_date_change_offers_it()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            Assert.Contains(" / Cette fonctionnalité fait partie de la version réseau. / [Découvrir] [Plus tard]", device.Send("rowtap rvTimeline 2 flTimelineEdit"));
            Assert.Contains("== NetworkVersionActivity", device.Send("dialog Découvrir"));
        }

        /// <summary>
        /// The shell can't buy the network version, so this runs the app in this process with the store made paid. An
        /// entry the server never had moves in place; one it has is archived and a copy takes its place. Sharing then
        /// sends the changes before the share screen.
        /// </summary>
        [Fact]
        public void With_the_network_version_a_date_is_changed_in_the_picker()
        {
            // The test makes its own data folder so it can seed it before the Phone starts; a
            // folder given to a Phone is kept on Dispose, so the finally deletes it.
            string data = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
            Guid user = Guid.NewGuid(), patient = Guid.NewGuid();
            Evenement fresh = Note(patient, user, Today.AddHours(8), "Nouvelle"), sent = Note(patient, user, Today.AddHours(9), "Envoyée", eSyncStatus.Synced);
            try
            {
                Directory.CreateDirectory(data);
                OnDevice(data, db =>
                {
                    db.Insert(new Patient { PatientId = patient, Nom = "Durand" });
                    db.InsertAll(new[] { fresh, sent });
                    // A wound-follow-up row on the sent entry's id, to check that the copy made
                    // later gets its own row.
                    db.Insert(new SuiviPlaie { EvenementId = sent.EvenementId, Localisation = "Talon" });
                    SettingsHelper.UserId = user;
                    // These settings are written while HOME is the folder: the user owns both
                    // entries, and the disclaimer and the other flags are set to true.
                    SettingsHelper.DisclaimerAccepted = SettingsHelper.SequencesPromShowed = SettingsHelper.TutoTimelineAdd = SettingsHelper.TutoTimelinePatient = true;
                });
                using var phone = new Phone(server.Url, true, data);
                Factory.Singleton.Navigator.StartView(eViewKind.Home);
                // Home opens first; then the deep-link id tells the timeline which patient to
                // show.
                SettingsHelper.DeepLinkPatientId = patient;
                Factory.Singleton.Navigator.StartView(eViewKind.Timeline);
                AndroidHost.WaitIdle(TimeSpan.FromSeconds(10));
                var timeline = (TimelineActivity)AndroidHost.Current;
                DatabaseManager db = Factory.Singleton.DatabaseManager;

                // Child 0 is Aujourd'hui, child 1 is Envoyée at 09:00 and child 2 is Nouvelle at
                // 08:00.
                timeline.rvTimeline.GetChildAt(2).FindViewById(Resource.Id.flTimelineEdit).PerformClick();
                var picker = (DateTimePickerActivity)AndroidHost.Current;
                Assert.Equal(Today.ToString("dd/MM/yyyy") + " 08:00", picker.edtDate.Text + " " + picker.edtTime.Text);
                // 25:00 is not a time, so menu item 1 answers with the format dialog and leaves
                // the picker open.
                picker.edtTime.Text = "25:00";
                AndroidHost.SelectMenuItem(1);
                Assert.Equal("Saisissez la date (jj/mm/aaaa) et l'heure (hh:mm).", ((AlertDialog)AndroidHost.Dialog).Message);
                ((AlertDialog)AndroidHost.Dialog).Click(Android.Content.DialogButtonType.Positive);
                picker.edtDate.Text = Today.AddDays(-1).ToString("dd/MM/yyyy");
                picker.edtTime.Text = "07:45";
                AndroidHost.SelectMenuItem(1);
                AndroidHost.WaitIdle(TimeSpan.FromSeconds(10));
                Assert.Same(timeline, AndroidHost.Current);
                Assert.Equal(new[] { "Aujourd'hui", "Envoyée", "Hier", "Nouvelle" }, timeline.ViewModel.Items.Select(i => i.Note ?? i.SectionTitle));
                Assert.True(timeline.ViewModel.Items[3].IsEdited);
                Evenement moved = db.Find<Evenement>(fresh.EvenementId);
                // 7.75 h gives 07:45 yesterday; the entry keeps its id because the server never
                // had it, and DateModifiee records the change.
                Assert.Equal((Today.AddDays(-1).AddHours(7.75), true), (moved.DateCreation, moved.DateModifiee));

                // Child 1 is now Envoyée; only its time changes, to 10:30.
                timeline.rvTimeline.GetChildAt(1).FindViewById(Resource.Id.flTimelineEdit).PerformClick();
                ((DateTimePickerActivity)AndroidHost.Current).edtTime.Text = "10:30";
                AndroidHost.SelectMenuItem(1);
                AndroidHost.WaitIdle(TimeSpan.FromSeconds(10));
                // The server already has this entry, so the original is archived and marked
                // PushNeeded, and an unarchived copy with a new id carries the new date.
                Evenement archived = db.Find<Evenement>(sent.EvenementId), copy = db.Table<Evenement>().Single(e => e.Texte == "Envoyée" && !e.Archive);
                Assert.Equal((true, eSyncStatus.PushNeeded), (archived.Archive, archived.SyncStatus));
                Assert.Equal((Today.AddHours(10.5), true, eSyncStatus.None), (copy.DateCreation, copy.DateModifiee, copy.SyncStatus));
                Assert.Equal("Talon", db.Find<SuiviPlaie>(copy.EvenementId).Localisation);
                Assert.Equal(copy.EvenementId, timeline.ViewModel.Items[1].EventId);

                // Sharing sends the changes first.
                AndroidHost.SelectMenuItem(3);
                AndroidHost.WaitIdle(TimeSpan.FromSeconds(10));
                // The share menu pushed every pending change before offering the patient to share.
                Assert.Empty(db.LoadObjectsToPush<Evenement>());
                Assert.Equal(new[] { patient }, timeline.ViewModel.PatientIdsToShare);
            }
            finally
            {
                DeleteData(data);
            }
        }

        [Fact]
        public void Add_element_lists_the_kinds_of_entry()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            string kinds = device.Send("tap btAddElement");
            Assert.Contains("== AddElement: Ajouter un élément", kinds);
            // Seven kinds of entry are offered, with Suivi de plaie last.
            Assert.Contains("rvElements  RecyclerView  [7 rows]", kinds);
            Assert.Contains("rvElements[6]: \"Suivi de plaie\"", kinds);
        }

        [Fact]
        public void The_header_opens_the_patient_card()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            string card = device.Send("tap btSeePatient");
            Assert.Contains("== SeePatientActivity: DURAND Marie", card);
            Assert.Contains("rvPatient[1]: \"02/03/1940", card);
        }

        [Fact]
        public void Tutorials_show_once_the_sample_is_read_only_and_a_saved_patient_opens_on_its_timeline()
        {
            using var device = new DeviceProcess(server.Url);
            OpenPatients(device);
            // Row 0 is the sample patient; opening it for the first time shows the patient-card
            // tutorial.
            Assert.Contains("DIALOG Fiche du patient", device.Send("rowtap rvPatients 0 flPatient"));
            string sample = device.Send("dialog OK");
            Assert.Contains("tvwName  AppCompatTextView  \"EXEMPLE Patient\"", sample);
            Assert.Contains("vEmptyPlaceHolder", sample);
            // The sample patient is read-only, so adding an entry is refused.
            Assert.Contains("Cette action n'est pas disponible pour le patient exemple.", device.Send("tap btAddElement"));
            device.Send("dialog OK");
            device.Send("back");

            device.Send("tap btPatientForm");
            device.Send("type edtLastname Petit");
            string saved = device.Send("menu Sauvegarder patient");
            Assert.Contains("tvwName  AppCompatTextView  \"PETIT\"", saved);
            Assert.Contains("DIALOG Ajouter un élément", saved);
            // The add-entry tutorial shows once: not after OK, and not when the timeline is opened
            // again.
            Assert.DoesNotContain("DIALOG", device.Send("dialog OK"));
            Assert.DoesNotContain("DIALOG", Reopen(device));
        }
    }
}
