/*
 * Drives the app through a device shell, one text command at a time, and checks the screen text
 * each command returns against a patient's treatments list. Each test starts its own device and
 * signs up a new login. OpenTreatments then writes the patient and its treatments straight into
 * the device database before any navigation, so the list opens already filled. Find reads the
 * database back to check what the screens saved, including the sync status that tells whether a
 * row still has to be pushed. The last test posts a treatment to the server as if from another
 * device, then pulls it down into the list.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>A patient's treatments, reached from the timeline's add button: give, see, delete, create, edit.</summary>
    [Collection(AppCollection.Name)]
    public class TreatmentsTests : AppTests
    {
        /// <summary>
        /// Two day bits ORed together, the form Jours is stored in. The creation test expects
        /// exactly this value after tapping Monday and Thursday, and the edit test seeds it so the
        /// detail screen reads "Lundi, Jeudi".
        /// </summary>
        private static readonly int MondayThursday = TreatmentDays.Flag(DayOfWeek.Monday) | TreatmentDays.Flag(DayOfWeek.Thursday);

        public TreatmentsTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>Signs up, adds patient Dupont with these treatments, then opens its treatments: timeline, add, Traitement.</summary>
        private static string OpenTreatments(IShell _shell, string _dataDir, Guid _patientId, params Traitement[] _traitements)
        {
            // A new login may land on a prompt offering "Plus tard". It is dismissed only when the
            // signup screen shows it, so the steps below start from the same screen either way.
            if (SignUp(_shell, NewLogin()).Contains("[Plus tard]"))
                _shell.Send("dialog Plus tard");
            // Rows go into the database before the patient list is opened, so the screens read
            // them on first display without needing a refresh.
            using (var db = Db(_dataDir))
            {
                db.Insert(new Patient { PatientId = _patientId, Nom = "Dupont" });
                foreach (Traitement t in _traitements)
                {
                    // Each passed Traitement is given a fresh id and tied to the patient here,
                    // which changes the caller's objects; callers fill only the fields the screens
                    // show.
                    t.TraitementId = Guid.NewGuid();
                    t.PatientId = _patientId;
                    db.Insert(t);
                }
            }
            Answer(_shell, _shell.Send("tap btPatients"));
            Answer(_shell, _shell.Send("rowtap rvPatients 0 flPatient"));
            // The add button opens the element chooser, whose row 5 leads to the treatments list;
            // that list's screen text is what callers assert on.
            _shell.Send("tap btAddElement");
            return _shell.Send("row rvElements 5");
        }

        private static T Find<T>(DeviceProcess _device, Func<T, bool> _where) where T : new()
        {
            using var db = Db(_device);
            // The predicate is a plain delegate, so the whole table is loaded and filtered in
            // memory; the result is null when no row matches.
            return db.Table<T>().ToList().FirstOrDefault(_where);
        }

        [Fact]
        public void Treatments_are_selected_given_and_deleted_a_given_one_staying_in_the_timeline()
        {
            using var device = new DeviceProcess(server.Url);
            string list = OpenTreatments(device, device.DataDir, Guid.NewGuid(),
                new Traitement { Nom = "Doliprane", Dosage = "500 mg", Matin = true, Soir = true }, new Traitement { Nom = "Kardegic" });
            // Times of day are joined after the dosage, so Matin and Soir give "500 mg - Matin,
            // Soir"; a treatment with no dosage or times shows its name only.
            Assert.Contains("rvTreatments[0]: \"Doliprane\"  \"500 mg - Matin, Soir\"\n  rvTreatments[1]: \"Kardegic\"", list);
            // Dispenser is offered only while at least one treatment is selected: absent at first,
            // present after selecting all, gone after clearing.
            Assert.DoesNotContain("Dispenser", list);
            Assert.Contains("menu  Dispenser\nmenu  Tout désélectionner", device.Send("menu Tout sélectionner"));
            Assert.DoesNotContain("Dispenser", device.Send("menu Tout désélectionner"));
            // Pull-to-refresh is disabled in this version; the network test below has it enabled.
            Assert.Contains("! swipeContainer is disabled", device.Send("refresh swipeContainer"));

            // Tapping a row selects Kardegic alone, so giving adds a single timeline entry, at row
            // 1.
            device.Send("rowtap rvTreatments 1 flTreatment");
            string timeline = device.Send("menu Dispenser");
            Assert.Contains("rvTimeline  RecyclerView  [2 rows]", timeline);
            Assert.Contains("rvTimeline[1]: \"Kardegic\"", timeline);

            device.Send("tap btAddElement");
            device.Send("row rvElements 5");
            // Cancelling the delete prompt leaves both rows, while confirming removes one.
            device.Send("rowtap rvTreatments 1 treatmentDeleteButton");
            Assert.Contains("[2 rows]", device.Send("dialog Annuler"));
            device.Send("rowtap rvTreatments 1 treatmentDeleteButton");
            Assert.Contains("[1 rows]", device.Send("dialog Supprimer"));
            device.Send("rowtap rvTreatments 0 treatmentDeleteButton");
            Assert.Contains("vEmptyPlaceHolder", device.Send("dialog Supprimer"));
            // Doliprane, never given, is gone; Kardegic is kept, stopped, for its entry.
            Assert.Null(Find<Traitement>(device, t => t.Nom == "Doliprane"));
            device.Send("back");
            device.Send("back");
            // After two backs, Reopen rebuilds the timeline; the given entry is still listed, with
            // any text in its middle field and the stopped label last.
            Assert.Matches("rvTimeline\\[1\\]: \"Kardegic\"  \"[^\"]*\"  \"Traitement arrêté\"", Reopen(device));
        }

        [Fact]
        public void A_new_treatment_is_saved_with_its_times_and_days_and_leaving_it_unsaved_is_asked()
        {
            using var device = new DeviceProcess(server.Url);
            Assert.Contains("vEmptyPlaceHolder", OpenTreatments(device, device.DataDir, Guid.NewGuid()));
            Assert.Contains("== NewTreatmentActivity: Nouveau traitement", device.Send("tap fab"));
            // Saving with an empty name stops on an error dialog, which has to be closed before
            // typing.
            Assert.Contains("Saisissez le nom du traitement.", device.Send("menu Enregistrer"));
            device.Send("dialog OK");
            device.Send("type etName Doliprane");
            device.Send("type etDosage 500 mg");
            device.Send("type etQuantity 2");
            device.Send("type etForme comprimés");
            device.Send("tap vMorning");
            device.Send("tap vNoon");
            // A second tap on noon toggles it back off, so only morning stays selected and the
            // saved summary reads "500 mg - Matin".
            device.Send("tap vNoon");
            device.Send("tap flMonday");
            string form = device.Send("tap flThursday");
            Assert.Contains("vMorningSelected", form);
            Assert.DoesNotContain("vNoonSelected", form);
            Assert.Contains("ivMonday  ImageView  [image=ic_monday_selected]", form);
            Assert.Contains("ivTuesday  ImageView  [image=ic_tuesday]", form);
            // Leaving with unsaved input asks first; Annuler keeps the form and its values, so the
            // save below still has them.
            Assert.Contains("Voulez-vous quitter sans enregistrer ce traitement ?", device.Send("back"));
            device.Send("dialog Annuler");
            Assert.Contains("rvTreatments[0]: \"Doliprane\"  \"500 mg - Matin\"", device.Send("menu Enregistrer"));
            Traitement saved = Find<Traitement>(device, t => t.Nom == "Doliprane");
            // A new treatment is stored with SyncStatus None, quantity and form kept as typed
            // text, and the days as the two ORed bits.
            Assert.Equal((MondayThursday, "2", "comprimés", eSyncStatus.None), (saved.Jours, saved.Quantite, saved.Forme, saved.SyncStatus));

            device.Send("tap fab");
            device.Send("type etName Kardegic");
            // All days selects Sunday too, checked here as the last day of the week.
            Assert.Contains("ivSunday  ImageView  [image=ic_sunday_selected]", device.Send("tap tvAllDays"));
            device.Send("back");
            // Quitter discards the unsaved Kardegic, so the list keeps its one row.
            Assert.Contains("[1 rows]", device.Send("dialog Quitter"));
        }

        [Fact]
        public void A_treatment_is_seen_from_the_list_and_the_timeline_and_edited()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTreatments(device, device.DataDir, Guid.NewGuid(), new Traitement
            {
                Nom = "Doliprane", Dosage = "500 mg", Quantite = "2", Forme = "comprimés", Matin = true, Jours = MondayThursday, SyncStatus = eSyncStatus.Synced
            });
            // The detail screen joins dosage, quantity and form, and hides the note block while
            // the treatment has none.
            string seen = device.Send("rowtap rvTreatments 0 treatmentSeeButton");
            Assert.Contains("tvTreatmentDosage  AppCompatTextView  \"500 mg - 2 comprimés\"", seen);
            Assert.Contains("vMorningSelected  AppCompatTextView  \"Matin\"\ntvTreatmentDays  AppCompatTextView  \"Lundi, Jeudi\"", seen);
            Assert.DoesNotContain("flTreatmentNote", seen);
            Assert.Contains("etDosage  AppCompatEditText  \"500 mg\"", device.Send("menu Modifier"));
            device.Send("type etNote Avec de l'eau");
            device.Send("tap tvAllDays");
            string edited = device.Send("menu Enregistrer");
            Assert.Contains("tvTreatmentDays  AppCompatTextView  \"Tous les jours\"", edited);
            Assert.Contains("tvTreatmentNote  AppCompatTextView  \"Avec de l'eau\"", edited);
            // Editing a row seeded as Synced marks it PushNeeded.
            Assert.Equal(eSyncStatus.PushNeeded, Find<Traitement>(device, t => t.Nom == "Doliprane").SyncStatus);

            device.Send("back");
            device.Send("rowtap rvTreatments 0 flTreatment");
            // Giving the treatment creates the timeline entry at row 1, whose tap opens the same
            // detail screen.
            device.Send("menu Dispenser");
            Assert.Contains("tvTreatmentName  AppCompatTextView  \"Doliprane\"", device.Send("rowtap rvTimeline 1 flTimeline"));
            device.Send("menu Modifier");
            device.Send("type etDosage 1 g");
            device.Send("menu Enregistrer");
            // Back from the detail lists the entry with the time it was given, read here as the
            // current minute, and with the edited dosage.
            Assert.Contains("rvTimeline[1]: \"Doliprane\"  \"" + DateTime.Now.ToString("HH:mm"), device.Send("back"));
            Assert.Contains("\"1 g\"", device.Screen);
        }

        /// <summary>
        /// Only the store made paid gives the network version, so the app runs in this process, driven by the device
        /// shell's own commands.
        /// </summary>
        [Fact]
        public void With_the_network_version_pulling_down_brings_the_treatments_saved_on_another_device()
        {
            // The second argument selects the network version the summary refers to. Its data
            // folder is phone.Data, passed where device tests pass DataDir.
            using var phone = new Phone(server.Url, true);
            Guid patientId = Guid.NewGuid();
            Assert.Contains("[0 rows]", OpenTreatments(phone, phone.Data, patientId));

            // Same user, new device id and this patient's id: the server receives this as a push
            // from another device of the same account.
            var other = new { UserId = SettingsHelper.UserId, DeviceId = Guid.NewGuid(), PatientId = patientId };
            var kardegic = new Traitement { TraitementId = Guid.NewGuid(), PatientId = patientId, Nom = "Kardegic", SyncStatus = eSyncStatus.PushNeeded };
            // A fresh JsonSerializerOptions keeps property names as declared instead of the
            // camelCase web defaults JsonContent.Create uses otherwise. EnsureSuccessStatusCode
            // fails the test if the push is refused.
            using (var http = new HttpClient())
                http.Send(new HttpRequestMessage(HttpMethod.Post, server.Url + "/Traitement/Push")
                {
                    Content = JsonContent.Create(new { _context = other, _items = new[] { kardegic } }, options: new JsonSerializerOptions())
                }).EnsureSuccessStatusCode();
            // Pulling down fetches the pushed treatment into the list; the next screen must no
            // longer show the refreshing state.
            Assert.Contains("rvTreatments[0]: \"Kardegic\"", phone.Send("refresh swipeContainer"));
            Assert.DoesNotContain("refreshing", phone.Send("screen"));
        }
    }
}
