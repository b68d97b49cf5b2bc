/*
 * Tests vital signs, their charts and care acts by driving a device process with text commands and
 * checking each returned screen dump. OpenConstantes opens the add list and its row 3 to reach the
 * vital sign list, and row 4 of the same list leads to care act types. The tests cover validation
 * dialogs, French number formatting (37.5 typed shows as "37,5 °C"), the previous value, two-part
 * blood pressure and vital signs of one's own. Charts are fed by Evenement rows that Seed writes
 * straight into the device's data.
 */
using System;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>Vital signs, their charts and care acts, from a new patient's timeline.</summary>
    [Collection(AppCollection.Name)]
    public class EntriesVitalsTests : AppTests
    {
        /// <summary>
        /// The seeded temperature rows use this id, and the chart assertions expect them under
        /// "Température".
        /// </summary>
        private static readonly Guid temperatureId = new Guid("00000000-0000-0000-0001-000000000001");
        private static readonly Guid tensionId = DatabaseManager.TensionArterielleId;

        public EntriesVitalsTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>
        /// Returns the dump of the vital sign list, where temperature is expected at row 4 and
        /// blood pressure at row 5.
        /// </summary>
        private static string OpenConstantes(DeviceProcess _device)
        {
            _device.Send("tap btAddElement");
            return _device.Send("row rvElements 3");
        }

        [Fact]
        public void A_temperature_goes_to_the_timeline_and_shows_as_the_previous_value()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            Assert.Contains("rvConstante[4]: \"Température\"", OpenConstantes(device));
            string entry = device.Send("rowtap rvConstante 4 flElement");
            Assert.Contains("== AddConstanteActivity: Température", entry);
            // A first entry has no earlier value to show.
            Assert.DoesNotContain("tvwPreviousValue", entry);
            Assert.Contains("DIALOG Erreur / Saisissez une valeur numérique.", device.Send("menu Enregistrer"));
            device.Send("dialog OK");
            device.Send("type edtSingleValue 37.5");
            // The value is typed with a dot but shown with a comma and its unit, as row 1 of the
            // timeline.
            Assert.Matches("rvTimeline\\[1\\]: \"Température\" .* \"37,5 °C\"", device.Send("menu Enregistrer"));

            OpenConstantes(device);
            string again = device.Send("rowtap rvConstante 4 flElement");
            Assert.Contains("tvwPreviousValue  AppCompatTextView  \"37,5 °C\"", again);
            Assert.Contains("tvwPreviousValueDate  AppCompatTextView  \"le " + DateTime.Now.ToString("dd/MM/yyyy"), again);
        }

        [Fact]
        public void A_blood_pressure_takes_two_numbers()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            OpenConstantes(device);
            string entry = device.Send("rowtap rvConstante 5 flElement");
            Assert.Contains("edtMultipleValues2", entry);
            Assert.DoesNotContain("edtSingleValue", entry);
            device.Send("type edtMultipleValues1 120");
            // A non-numeric second value is refused, even though the first field is valid.
            device.Send("type edtMultipleValues2 huit");
            Assert.Contains("Saisissez les pressions systolique et diastolique.", device.Send("menu Enregistrer"));
            device.Send("dialog OK");
            device.Send("type edtMultipleValues2 80");
            Assert.Contains("\"120/80 mmHg\"", device.Send("menu Enregistrer"));
        }

        [Fact]
        public void A_vital_sign_of_ones_own_is_added_measured_then_deleted_keeping_its_values()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            OpenConstantes(device);
            // On the vital sign list, btAddElement opens a form for naming a new sign. An empty
            // name is refused, and the saved sign is then listed first.
            device.Send("tap btAddElement");
            Assert.Contains("DIALOG Erreur / Saisissez un nom.", device.Send("menu Sauvegarder constante"));
            device.Send("dialog OK");
            device.Send("type edtConstanteName Douleur");
            Assert.Contains("rvConstante[0]: \"Douleur\"", device.Send("menu Sauvegarder constante"));
            device.Send("rowtap rvConstante 0 flElement");
            device.Send("type edtSingleValue 4");
            Assert.Contains("rvTimeline[1]: \"Douleur\"", device.Send("menu Enregistrer"));

            OpenConstantes(device);
            Assert.Contains("DIALOG Suppression", device.Send("rowtap rvConstante 0 flElementDelete"));
            // Deleting the sign removes it from the list. The value already recorded stays on the
            // timeline, as the two backs show.
            Assert.DoesNotContain("Douleur", device.Send("dialog Supprimer"));
            device.Send("back");
            Assert.Contains("rvTimeline[1]: \"Douleur\"", device.Send("back"));
        }

        [Fact]
        public void The_charts_show_each_vital_sign_over_time_and_the_touched_value()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            // The first reading is 60 days ago at 08:15 and the second 20 days ago at 18:00. These
            // feed the touched time and the dd/MM chart labels.
            DateTime first = DateTime.Today.AddDays(-60).AddHours(8).AddMinutes(15), second = DateTime.Today.AddDays(-20).AddHours(18);
            Seed(device, p => new[] { (first, temperatureId, "36,8"), (second, temperatureId, "37,2"), (DateTime.Today.AddDays(-10).AddHours(9), tensionId, "130/85") }
                .Select(r => (object)new Evenement { EvenementId = Guid.NewGuid(), PatientId = p, DateCreation = r.Item1, Type = eEvenementType.Constante, ConstanteId = r.Item2, Valeur = r.Item3, SyncStatus = eSyncStatus.None }).ToArray());
            // Once values exist, the timeline menu offers the charts.
            Assert.Contains("menu  Voir les graphiques", Reopen(device));

            string chart = device.Send("menu Voir les graphiques");
            Assert.Contains("== ConstanteChartActivity: Température", chart);
            Assert.Contains("rvCharts[1]: [image=ic_constante_tension, faded]", chart);
            // Both temperature points are listed in date order as "dd/MM value".
            Assert.Contains($"lcConstante \"Température\": {first:dd/MM} 36,8, {second:dd/MM} 37,2", chart);
            // The regex accepts a zoom from 1.3 up to 1.5.
            Assert.Matches("lcConstante  LineChart  \\[zoom=1\\.[3-5]", chart);
            // Touching point 0 shows the first reading's value, time and date.
            string touched = device.Send("touch lcConstante 0");
            Assert.Contains("tvValue  TextView  \"36,8\"", touched);
            Assert.Contains("tvTime  TextView  \"08:15\"", touched);
            Assert.Contains($"tvDate  TextView  \"{first:dd/MM/yyyy}\"", touched);

            string tension = device.Send("row rvCharts 1");
            Assert.Contains("== ConstanteChartActivity: Tension artérielle", tension);
            Assert.Contains("lcConstante \"Systolique\": ", tension);
            Assert.Contains("lcConstante \"Diastolique\": ", tension);

            device.Send("back");
            // Row 1 is expected to be the tension reading, the most recent of the three seeded
            // rows. Tapping it opens that sign's chart.
            Assert.Contains("== ConstanteChartActivity: Tension artérielle", device.Send("rowtap rvTimeline 1 flTimeline"));
        }

        [Fact]
        public void A_care_act_is_recorded_by_its_type_and_types_are_added_and_deleted()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            device.Send("tap btAddElement");
            Assert.Contains("rvSelectSoinType[1]: \"Pansement\"", device.Send("row rvElements 4"));
            // Tapping a care act type records it at once as a timeline entry, with no further
            // form.
            Assert.Contains("rvTimeline[1]: \"Pansement\"", device.Send("rowtap rvSelectSoinType 1 flElement"));

            device.Send("tap btAddElement");
            device.Send("row rvElements 4");
            device.Send("tap btAddElement");
            device.Send("type edtConstanteName Vaccin");
            // The new type is appended after the existing ones, at row 5.
            Assert.Contains("rvSelectSoinType[5]: \"Vaccin\"", device.Send("menu Sauvegarder soin"));
            device.Send("rowtap rvSelectSoinType 0 flElementDelete");
            // The assertion expects the type deleted from row 0 to be "Injection".
            Assert.DoesNotContain("Injection", device.Send("dialog Supprimer"));
        }
    }
}
