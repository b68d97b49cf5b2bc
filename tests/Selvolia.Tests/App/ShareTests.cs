/*
 * Drives the app against the shared server to check how patients move between devices. One account
 * pushes its patients and events to the server, then either a second account receives a chosen
 * subset through the share link or QR code, or the same account imports, on a second phone, the
 * patients that phone lacks. Each Phone runs the app in this process with a paid store. A Phone
 * sets HOME and the billing stub for the whole process, so each test disposes one Phone before it
 * creates the next. The last test uses a DeviceProcess with no purchase and checks that sharing,
 * receiving and a share link each show the network-version offer instead.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Xunit;

namespace Selvolia.Tests.App
{
    /// <summary>Patients shared through the server (a QR code scanned by a colleague) and imported on another device (paid only).</summary>
    [Collection(AppCollection.Name)]
    public class ShareTests : AppTests
    {
        /// <summary>
        /// xUnit supplies the class fixture's server, and the base class keeps it as server for
        /// every test.
        /// </summary>
        public ShareTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>Creates a patient (its card pushed on saving the form) and goes back home.</summary>
        private static Patient OwnPatient(Phone _phone, string _lastname)
        {
            // NewPatient ends on the new patient's timeline, so the two backs return to home and
            // the next call can start again from btPatients.
            _phone.NewPatient(_lastname);
            _phone.Send("back");
            _phone.Send("back");
            // The lookup by last name expects that name to be unique on this phone; Db is
            // Factory.Singleton's database, so this only works while this Phone is the live one.
            return _phone.Db.Table<Patient>().First(p => p.Nom == _lastname);
        }

        [Fact]
        public void Shared_patients_are_received_by_scanning_the_share_QR_code_and_accepted_with_their_events()
        {
            // link, note and vital are set inside alice's block but read after it is disposed, so
            // they are declared outside it; note and vital are later found by id in bob's
            // database.
            string link, aliceLogin = Steps.NewLogin();
            Evenement note, vital;
            using (var alice = new Phone(server.Url, true))
            {
                Steps.SignUp(alice, aliceLogin);
                // Alice's author row and her own vital sign are pushed with the first card, Martin's, which is not shared.
                var diurese = new Constante { ConstanteId = Guid.NewGuid(), Nom = "Diurèse", SyncStatus = eSyncStatus.None };
                alice.Db.Insert(diurese);
                OwnPatient(alice, "Martin");
                Patient dupont = OwnPatient(alice, "Dupont");
                // Changes still waiting are sent before the share.
                alice.Db.Insert(note = Phone.Note(dupont.PatientId, "Pansement refait"));
                // A null text: this event becomes a vital sign, of type Constante, linked to the
                // Diurèse row with the value 900.
                vital = Phone.Note(dupont.PatientId, null);
                vital.Type = eEvenementType.Constante;
                vital.ConstanteId = diurese.ConstanteId;
                vital.Valeur = "900";
                alice.Db.Insert(vital);
                // btShare opens the patient picker; a search for Dup leaves one row to select all,
                // and a search with no match shows the empty placeholder.
                alice.Send("tap btShare");
                alice.Send("menu Rechercher");
                alice.Send("search Dup");
                Assert.Contains("rvPatient  RecyclerView  [1 rows]", alice.Send("menu Tout sélectionner"));
                Assert.Contains("vEmptySearchPlaceHolder", alice.Send("search Zzz"));
                // The selection outlives the search: only Dupont is shared.
                string all = alice.Send("search ");
                Assert.Contains("rvPatient  RecyclerView  [2 rows]", all);
                Assert.DoesNotContain("vEmptySearchPlaceHolder", all);
                // The QR code is also checked as the SVG file under HOME, which the Phone
                // constructor set to this phone's data folder.
                string qr = alice.Send("tap fab");
                Assert.Contains("ivwQRCodeImage", qr);
                Assert.Contains("<svg", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "qrcode.svg")));
                // Enregistrer hands the link out as an outside intent; its ExtraText is the link
                // that bob uses later.
                alice.Send("menu Enregistrer");
                link = AndroidHost.OutsideIntents.Last().GetStringExtra(Intent.ExtraText);
                // Sending to a nurse raises an ACTION_SEND intent whose text ends with the same
                // link, so the message may have words before it.
                alice.Send("tap btSendToNurse");
                Assert.Equal(Intent.ActionSend, AndroidHost.OutsideIntents.Last().Action);
                Assert.EndsWith(link, AndroidHost.OutsideIntents.Last().GetStringExtra(Intent.ExtraText));
            }

            // bob is created only after alice is disposed, since each Phone sets HOME and the paid
            // store for the whole process.
            using var bob = new Phone(server.Url, true);
            string bobLogin = Steps.NewLogin();
            Steps.SignUp(bob, bobLogin);
            // The link sent opens the shared patients, as scanning it does.
            bob.Send("link " + link);
            // The link was sent while logged out; the screen reached by logging in already lists
            // DUPONT.
            Assert.Contains("rvPatient[0]: \"DUPONT\"", Steps.LogIn(bob, bobLogin));
            bob.Send("back");
            bob.Send("tap btSettings");
            // From settings, option 2, the first data source and Go lead to the screen that has
            // the Flash menu for scanning.
            bob.Send("dialog 2");
            bob.Send("row rvDataSource 0");
            bob.Send("tap btGo");
            bob.Send("menu Flash");
            // Scanned text that is not a share link is answered with a toast only.
            bob.Send("scan https://example.org");
            Assert.Equal("Ce QR code n'est pas un partage de patients.", AndroidHost.Toasts.Last());
            // Scanning the real link lists only the shared patient; no loading bar remains because
            // Send waits for the app to go idle.
            string shared = bob.Send("scan " + link);
            Assert.Contains("DUPONT", shared);
            Assert.DoesNotContain("MARTIN", shared);
            Assert.DoesNotContain("pbLoading", shared);
            // The row's share frame selects Dupont and fab accepts it, copying its events, so the
            // note's id from alice's database is found in bob's.
            bob.Send("rowtap rvPatient 0 flSharePatient");
            bob.Send("tap fab");
            Assert.Equal("1 patient ajouté.", AndroidHost.Toasts.Last());
            Assert.Contains("ReceivePatientIllustrationActivity", bob.Screen);
            Assert.Equal("Pansement refait", bob.Db.Find<Evenement>(note.EvenementId).Texte);
            bob.Send("back");
            // Once accepted, the same source lists nothing left to receive.
            string none = bob.Send("row rvDataSource 1");
            Assert.Contains("rvPatient  RecyclerView  [0 rows]", none);
            Assert.Contains("\"Aucun nouveau patient ne vous a été partagé.\"", none);
            // The colleague's entries carry the author's name and her own vital sign, and the deletion is left to them.
            bob.Send("back");
            bob.Send("back");
            bob.Send("tap btPatients");
            // Row 0 is the sample patient that every device holds, so row 1 is the accepted
            // patient.
            string timeline = bob.Send("rowtap rvPatients 1 flPatient");
            // Row 0 is the day header; the vital sign was inserted after the note, so it comes
            // first, with alice's login as author and the value 900.
            Assert.Contains("rvTimeline[1]: \"Diurèse\"  \"" + vital.DateCreation.ToString("HH:mm") + " - " + aliceLogin + "\"  \"900\"", timeline);
            Assert.Contains(note.DateCreation.ToString("HH:mm") + " - " + aliceLogin, timeline);
            Assert.Contains("Demandez à " + aliceLogin + " de le supprimer.", bob.Send("rowtap rvTimeline 1 flTimelineDelete"));
        }

        [Fact]
        public void The_accounts_patients_this_device_lacks_are_imported_with_their_events()
        {
            // One account on two phones: the first phone pushes its patients and the second
            // imports them.
            string login = Steps.NewLogin();
            Evenement note;
            using (var first = new Phone(server.Url, true))
            {
                Steps.SignUp(first, login);
                // A patient with no entries reaches the server too.
                first.NewPatient("Martin");
                first.Send("back");
                first.Send("back");
                first.NewPatient("Dupont");
                // Added under the timeline, as the add screens do: leaving it pushes the note.
                first.Send("tap btSeePatient");
                first.Db.Insert(note = Phone.Note(first.Db.Table<Patient>().First(p => p.Nom == "Dupont").PatientId, "Pansement refait"));
                first.Send("back");
                first.Send("back");
                // Until pumps the UI while the background sync runs; the first phone must not be
                // disposed before both the note and Martin are Synced, or the import list would
                // lack them.
                first.Until(() => first.Db.Find<Evenement>(note.EvenementId).SyncStatus == eSyncStatus.Synced);
                first.Until(() => first.Db.Table<Patient>().First(p => p.Nom == "Martin").SyncStatus == eSyncStatus.Synced);
            }

            using var second = new Phone(server.Url, true);
            Steps.LogIn(second, login);
            second.Send("tap btPatients");
            second.Send("tap btPatientForm");
            // fabImport lists the account's patients that this phone lacks.
            string import = second.Send("tap fabImport");
            Assert.Contains("rvPatient[0]: \"DUPONT\"", import);
            Assert.Contains("rvPatient[1]: \"MARTIN\"", import);
            Assert.DoesNotContain("pbLoading", import);
            Assert.DoesNotContain("vEmptyPlaceHolder", import);
            second.Send("rowtap rvPatient 0 flSharePatient");
            second.Send("rowtap rvPatient 1 flSharePatient");
            second.Send("tap fab");
            Assert.Equal("2 patients ajoutés.", AndroidHost.Toasts.Last());
            // Importing returns to the patients list, while accepting a share ends on the
            // illustration screen.
            Assert.Contains("PatientsListActivity", second.Screen);
            Assert.Equal("Pansement refait", second.Db.Find<Evenement>(note.EvenementId).Texte);
            second.Send("tap btPatientForm");
            // A second import finds nothing, since both patients are now on this phone.
            string empty = second.Send("tap fabImport");
            Assert.Contains("rvPatient  RecyclerView  [0 rows]", empty);
            Assert.Contains("\"Vous n'avez aucun patient à importer.\"", empty);
        }

        [Fact]
        public void Without_the_network_version_sharing_and_receiving_offer_it()
        {
            // A DeviceProcess can't make the store paid, so every entry point must stop at the
            // offer.
            using var device = new DeviceProcess(server.Url);
            string login = Steps.NewLogin();
            Steps.SignUp(device, login);
            device.Send("dialog Plus tard");
            Assert.Contains("Cette fonctionnalité fait partie de la version réseau.", device.Send("tap btShare"));
            device.Send("dialog Plus tard");
            device.Send("tap btSettings");
            Assert.Contains("Cette fonctionnalité fait partie de la version réseau.", device.Send("dialog 2"));
            device.Send("dialog Plus tard");
            device.Send("back");
            // A well-formed share link with a random id still ends on the offer once logged in.
            device.Send("link " + DisplayQRCodeViewModel.ShareLinkPrefix + Guid.NewGuid().ToString("N"));
            Assert.Contains("Cette fonctionnalité fait partie de la version réseau.", Steps.LogIn(device, login));
        }
    }
}
