/*
 * Drives routine creation from a patient's timeline and the dispensing that follows, then checks
 * both the screens and the Sequence rows in the device database. Event builds an Evenement dated
 * today at a given number of minutes past midnight, so larger values are later. Tests seed such
 * rows and then reopen the timeline so it shows them. Routines reads back every saved routine so a
 * test can count them and check the event ids each holds.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>Routines: timeline entries selected, named and saved, then dispensed step by step.</summary>
    [Collection(AppCollection.Name)]
    public class RoutineTests : AppTests
    {
        public RoutineTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>
        /// No author is set. TraitementId links a Traitement event to a seeded treatment.
        /// </summary>
        private static Evenement Event(Guid _patientId, eEvenementType _type, string _text, int _minutes, Guid? _traitementId = null)
        {
            return new Evenement
            {
                EvenementId = Guid.NewGuid(), PatientId = _patientId, Type = _type, Texte = _text, TraitementId = _traitementId,
                DateCreation = DateTime.Today.AddMinutes(_minutes)
            };
        }

        /// <summary>
        /// Returns every Sequence row, one per saved routine. Its EvenementIds is a comma-separated
        /// list of ids.
        /// </summary>
        private static Sequence[] Routines(DeviceProcess _device)
        {
            using var db = Db(_device);
            return db.Table<Sequence>().ToArray();
        }

        [Fact]
        public void A_routine_is_selected_named_saved_and_dispensed_each_step_prefilled()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            device.Send("tap btAddElement");
            // Row 0 of rvElements is a note, and row 3 with constante row 4 gives the temperature
            // recorded as 37.5.
            device.Send("row rvElements 0");
            device.Send("type edtNote Pansement refait");
            device.Send("menu Enregistrer");
            device.Send("tap btAddElement");
            device.Send("row rvElements 3");
            device.Send("rowtap rvConstante 4 flElement");
            device.Send("type edtSingleValue 37.5");
            device.Send("menu Enregistrer");

            Assert.Contains("== TimelineActivity: 0 élément sélectionné", device.Send("menu Créer une routine"));
            // The timeline lists the newest entry first, so row 1 is the temperature and row 2 the
            // note.
            device.Send("rowtap rvTimeline 1 flTimeline");
            Assert.Contains("== TimelineActivity: 2 éléments sélectionnés", device.Send("rowtap rvTimeline 2 flTimeline"));
            Assert.Contains("tvwRecap  AppCompatTextView  \"2 éléments : voir le détail\"", device.Send("menu Suivant"));
            string recap = device.Send("tap tvwRecap");
            Assert.Contains("rvTimeline[1]: \"Température\"", recap);
            Assert.Contains("rvTimeline[2]: \"Note\"", recap);
            device.Send("back");
            // Saving without a name is refused.
            Assert.Contains("DIALOG Erreur / Saisissez un nom.", device.Send("tap flSaveDispense"));
            device.Send("dialog OK");
            device.Send("type edtConstanteName Visite du matin");

            // Save-and-dispense saves the routine, then opens one step per entry, each prefilled.
            // Suivant appears while a step follows and Enregistrer on the last step.
            string note = device.Send("tap flSaveDispense");
            Assert.Contains("edtNote  AppCompatEditText  \"Pansement refait\"", note);
            Assert.Contains("menu  Suivant", note);
            string constante = device.Send("menu Suivant");
            // 37.5 is shown with a decimal comma.
            Assert.Contains("edtSingleValue  AppCompatEditText  \"37,5\"", constante);
            Assert.Contains("menu  Enregistrer", constante);
            device.Send("type edtSingleValue 38");
            string timeline = device.Send("menu Enregistrer");
            Assert.Contains("toast  \"La routine « Visite du matin » a été enregistrée.\"", timeline);
            Assert.Contains("[5 rows]", timeline);
            // The dispensed temperature is dated now and carries the edited 38, not the routine's
            // 37.5.
            Assert.Contains("rvTimeline[1]: \"Température\"  \"" + DateTime.Now.ToString("HH:mm"), timeline);
            Assert.Contains("\"38 °C\"", timeline);

            Sequence routine = Assert.Single(Routines(device));
            // The routine is saved with its name, two event ids and SyncStatus None.
            Assert.Equal(("Visite du matin", 2, eSyncStatus.None), (routine.Nom, routine.EvenementIds.Split(',').Length, routine.SyncStatus));
        }

        [Fact]
        public void An_empty_timeline_has_no_routine_and_a_routine_holds_twenty_entries_at_most()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            Assert.Contains("DIALOG Erreur / Vous ne pouvez pas créer de routine sur une timeline vide.", device.Send("menu Créer une routine"));
            device.Send("dialog OK");

            // 21 notes at minutes 0 to 20, one more than a routine may hold.
            Seed(device, p => Enumerable.Range(0, 21).Select(i => (object)Event(p, eEvenementType.Note, "Note " + i, i)).ToArray());
            Reopen(device);
            device.Send("menu Créer une routine");
            for (int i = 1; i <= 20; i++)
                device.Send("rowtap rvTimeline " + i + " flTimeline");
            string refused = device.Send("rowtap rvTimeline 21 flTimeline");
            // The 21st tap is refused and the count stays at 20.
            Assert.Contains("== TimelineActivity: 20 éléments sélectionnés", refused);
            Assert.Contains("DIALOG Erreur / Vous avez atteint le nombre maximal d'éléments d'une routine.", refused);
            device.Send("dialog OK");
            // Tapping a selected row unselects it.
            Assert.Contains("== TimelineActivity: 19 éléments sélectionnés", device.Send("rowtap rvTimeline 1 flTimeline"));

            device.Send("menu Suivant");
            device.Send("type edtConstanteName Toilette");
            // flSave saves without dispensing, so no entry is added to the timeline.
            string timeline = device.Send("tap flSave");
            Assert.Contains("toast  \"La routine « Toilette » a été enregistrée.\"", timeline);
            Assert.Contains("[22 rows]", timeline);
            Assert.Equal(19, Assert.Single(Routines(device)).EvenementIds.Split(',').Length);
        }

        [Fact]
        public void Dispensing_adds_care_acts_at_once_gives_the_treatments_in_one_step_and_stops_when_a_step_is_left()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            Guid doliprane = Guid.NewGuid();
            // Two treatments are seeded, but only Doliprane has a timeline event. Kardegic must
            // not appear in the dispensing.
            Seed(device, p => new object[]
            {
                new Traitement { TraitementId = doliprane, PatientId = p, Nom = "Doliprane" },
                new Traitement { TraitementId = Guid.NewGuid(), PatientId = p, Nom = "Kardegic" },
                Event(p, eEvenementType.Note, "Tout va bien", 0), Event(p, eEvenementType.Soin, "Pansement", 1),
                Event(p, eEvenementType.Traitement, null, 2, doliprane)
            });
            Reopen(device);
            device.Send("menu Créer une routine");
            for (int i = 1; i <= 3; i++)
                device.Send("rowtap rvTimeline " + i + " flTimeline");
            device.Send("menu Suivant");
            device.Send("type edtConstanteName Passage");
            // Three entries give only two steps: the care act Pansement is added at once instead
            // of having a step of its own.
            Assert.Contains("menu  Suivant", device.Send("tap flSaveDispense"));
            string treatments = device.Send("menu Suivant");
            Assert.Contains("rvTreatments  RecyclerView  [2 rows]", treatments);
            Assert.Contains("menu  Enregistrer", treatments);
            string timeline = device.Send("menu Enregistrer");
            Assert.Contains("[7 rows]", timeline);
            // Doliprane and Pansement each appear twice: the seeded entry and the dispensed one.
            Assert.Equal(2, Regex.Matches(timeline, "\"Doliprane\"").Count);
            Assert.Equal(2, Regex.Matches(timeline, "\"Pansement\"").Count);
            Assert.DoesNotContain("Kardegic", timeline);

            device.Send("menu Créer une routine");
            // The new routine, Note seule, is built from row 6 alone.
            device.Send("rowtap rvTimeline 6 flTimeline");
            device.Send("menu Suivant");
            device.Send("type edtConstanteName Note seule");
            device.Send("tap flSaveDispense");
            // Leaving the first step ends dispensing. The routine stays saved, but no entry is
            // added and the count stays at 7.
            string left = device.Send("back");
            Assert.Contains("toast  \"La routine « Note seule » a été enregistrée.\"", left);
            Assert.Contains("[7 rows]", left);
            Assert.Equal(2, Routines(device).Length);
        }
    }
}
