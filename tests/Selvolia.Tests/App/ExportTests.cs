/*
 * Drives the device shell through exporting a patient's timeline and checks each screen and the
 * HTML file it writes. Each test starts its own DeviceProcess against the shared server and seeds
 * a patient with dated notes through OpenTimeline. It then sends commands one by one. Send returns
 * the screen printed after each command, so every assertion depends on the navigation done before
 * it.
 */
using System;
using System.IO;
using System.Linq;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>
    /// Exporting a patient's timeline: the period, the entries chosen, the file written. Entries are written through the
    /// app's DatabaseManager into the device's data folder, as TimelineTests does.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class ExportTests : AppTests
    {
        /// <summary>
        /// Taken once for the class, so the dates seeded and the dates expected in screen text come
        /// from the same day.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;

        public ExportTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>Signs up, gives the nurse DURAND Marie with _notes (date, text) and opens her timeline.</summary>
        private static string OpenTimeline(DeviceProcess _device, params (DateTime Date, string Text)[] _notes)
        {
            // The lambda receives db and writes the patient, then one Note event per tuple, all
            // authored by SettingsHelper.UserId and linked by the fresh patientId.
            OpenPatients(_device, null, db =>
            {
                Guid patientId = Guid.NewGuid(), userId = SettingsHelper.UserId;
                db.Insert(new Patient { PatientId = patientId, Nom = "Durand", Prenom = "Marie", Ville = "Lyon" });
                db.InsertAll(_notes.Select(n => new Evenement { EvenementId = Guid.NewGuid(), PatientId = patientId, AuteurId = userId, DateCreation = n.Date, Type = eEvenementType.Note, Texte = n.Text }));
            });
            // Row 1 is tapped because these notes are recent. The list then opens on the recent
            // tab, where row 0 is a day header and the patient follows it.
            return Answer(_device, _device.Send("rowtap rvPatients 1 flPatient"));
        }

        [Fact]
        public void The_week_s_chosen_entries_are_exported_to_a_file_and_the_next_export_starts_after_it()
        {
            using var device = new DeviceProcess(server.Url);
            // Two notes fall yesterday, at 08:30 (8.5 hours) and 09:15 (9.25 hours). The third,
            // ten days back, lies outside the week.
            OpenTimeline(device, (Today.AddDays(-1).AddHours(8.5), "Pansement refait."), (Today.AddDays(-1).AddHours(9.25), "Glycémie contrôlée."), (Today.AddDays(-10), "Ancienne note."));
            Assert.Contains("== ExportTimelineInfoActivity: Exporter la timeline", device.Send("menu Exporter la timeline"));
            string period = device.Send("tap btContinue");
            Assert.Contains("tvExportDateInfo  TextView  \"Nous allons exporter le dossier de DURAND Marie.", period);
            // The custom start and end fields only appear once flDateCustom is chosen.
            Assert.DoesNotContain("etPeriodStart", period);

            string chosen = device.Send("tap flDateWeek");
            Assert.Contains("== ExportTimelineSelectionActivity: 2 éléments sélectionnés", chosen);
            Assert.DoesNotContain("Ancienne note.", chosen);
            // Tapping row 1 unselects the 09:15 note, leaving only the 08:30 one for the report
            // and the file.
            Assert.Contains("== ExportTimelineSelectionActivity: 1 élément sélectionné", device.Send("rowtap rvTimeline 1 flTimeline"));

            string report = device.Send("menu Exporter");
            Assert.Contains("== ReportActivity", report);
            Assert.Contains("rvReport[0]: \"DURAND Marie\"", report);
            Assert.Contains("rvReport[1]: \"Note\"  \"" + Today.AddDays(-1).ToString("dd/MM/yyyy") + " 08:30 - login-", report);
            // The path is the text between the first pair of quotes on the tvwReportFile line.
            // Single fails unless exactly one such line is printed.
            string file = report.Split('\n').Single(l => l.StartsWith("tvwReportFile")).Split('"')[1];
            Assert.Equal(device.DataDir, Path.GetDirectoryName(file));
            string html = File.ReadAllText(file);
            Assert.Contains("<h1>DURAND Marie</h1>", html);
            Assert.Contains("Pansement refait.", html);
            Assert.DoesNotContain("Glyc", html);

            // Three backs lead from the report back to the timeline.
            device.Send("back");
            device.Send("back");
            Assert.Contains("== TimelineActivity", device.Send("back"));
            Assert.Contains("== ExportTimelineDateActivity", device.Send("menu Exporter la timeline"));
            // The period since the last export starts at that export. Even the 09:15 note that was
            // left out is dated before it, so nothing is offered.
            Assert.Contains("Il n'y a aucun élément à exporter sur cette période.", device.Send("tap flDateSinceExport"));
        }

        [Fact]
        public void Custom_dates_are_picked_both_and_in_order()
        {
            using var device = new DeviceProcess(server.Url);
            // One note today and one ten days back, so the custom period below can hold only the
            // old one.
            OpenTimeline(device, (Today.AddHours(8), "Récente."), (Today.AddDays(-10).AddHours(8), "Ancienne note."));
            device.Send("menu Exporter la timeline");
            device.Send("tap btContinue");
            Assert.Contains("menu  Suivant", device.Send("tap flDateCustom"));
            Assert.Contains("Choisissez le début et la fin de la période.", device.Send("menu Suivant"));
            device.Send("dialog OK");

            Assert.Contains("== DateTimePickerActivity", device.Send("tap etPeriodStart"));
            device.Send("type edtDate " + Today.AddDays(-11).ToString("dd/MM/yyyy"));
            Assert.Contains("etPeriodStart  AppEditText  \"" + Today.AddDays(-11).ToString("dd/MM/yyyy"), device.Send("menu Valider"));
            device.Send("tap etPeriodEnd");
            // The end is put a day before the start (-12 against -11), which Suivant must refuse.
            device.Send("type edtDate " + Today.AddDays(-12).ToString("dd/MM/yyyy"));
            device.Send("menu Valider");
            Assert.Contains("Le début de la période doit précéder sa fin.", device.Send("menu Suivant"));
            device.Send("dialog OK");

            device.Send("tap etPeriodEnd");
            // A period from -11 to -5 days holds the -10 note and not today's note.
            device.Send("type edtDate " + Today.AddDays(-5).ToString("dd/MM/yyyy"));
            device.Send("menu Valider");
            string chosen = device.Send("menu Suivant");
            Assert.Contains("== ExportTimelineSelectionActivity: 1 élément sélectionné", chosen);
            Assert.Contains("Ancienne note.", chosen);
        }

        [Fact]
        public void An_empty_timeline_is_refused_and_more_than_100_entries_offer_the_network_version()
        {
            using var device = new DeviceProcess(server.Url);
            // 101 notes, one per hour before today's midnight, which is one more than the
            // 100-entry limit.
            OpenTimeline(device, Enumerable.Range(1, 101).Select(i => (Today.AddHours(-i), "Note " + i)).ToArray());
            Assert.Contains(" / Ce dossier compte plus de 100 éléments. Découvrez la version réseau de ", device.Send("menu Exporter la timeline"));
            device.Send("dialog Plus tard");
            device.Send("back");
            // Row 1 of the all-patients tab is the sample patient, because DURAND sorts before
            // EXEMPLE. The sample patient's file has no entries to export.
            device.Send("row patientsTabs 1");
            Assert.Contains("EXEMPLE Patient", Answer(device, device.Send("rowtap rvPatients 1 flPatient")));
            Assert.Contains("Il n'y a aucun élément à exporter dans le dossier de soins.", device.Send("menu Exporter la timeline"));
        }
    }
}
