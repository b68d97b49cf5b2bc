/*
 * Drives the app's wound follow-up form through the device shell and checks the screen text of the
 * form, its pickers and the timeline. OpenWound brings each test to a new, empty form for patient
 * Durand. Each picker opens when its numbered form row is tapped and is edited there; its OK menu
 * hands the value back, and that row then shows a summary. Tests cover what is saved to the
 * database and timeline, how each picker merges its choices into one summary string, and when
 * leaving asks before input is lost.
 */
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>The wound follow-up and its pickers (location, state, stage, cleaning, bandage), from the timeline's add button.</summary>
    [Collection(AppCollection.Name)]
    public class WoundTests : AppTests
    {
        public WoundTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>Signs up, creates patient DURAND, opens its timeline from the list and starts a wound follow-up.</summary>
        private static string OpenWound(DeviceProcess _device)
        {
            OpenTimeline(_device, "Durand");
            Reopen(_device);
            _device.Send("tap btAddElement");
            // Row 6 of the element chooser opens the wound follow-up form, returned as screen
            // text.
            return _device.Send("row rvElements 6");
        }

        [Fact]
        public void A_follow_up_is_saved_to_the_timeline_and_opens_read_only_from_it()
        {
            using var device = new DeviceProcess(server.Url);
            string form = OpenWound(device);
            Assert.Contains("== AddSuiviPlaiesActivity: Suivi de plaie", form);
            // Every form row reads "Non renseigné" until its picker hands back a value.
            Assert.Contains("rvSuiviPlaies[1]: \"Non renseigné\"", form);
            device.Send("row rvSuiviPlaies 1");
            // Touching the torso on the figure sets the location to Thorax.
            device.Send("tap vManTorse");
            device.Send("menu OK");
            device.Send("row rvSuiviPlaies 5");
            // The stage picker takes one value from rvEnums; row 1 reads "Stade 2 (phlyctène)".
            device.Send("row rvEnums 1");
            Assert.Contains("rvSuiviPlaies[5]: \"Stade 2 (phlyctène)\"", device.Send("menu OK"));

            string timeline = device.Send("menu Enregistrer");
            Assert.Contains("rvTimeline[1]: \"Suivi de plaie\"", timeline);
            // The timeline entry lists only the filled rows, as "label : value" lines joined by a
            // newline.
            Assert.Contains("\"Localisation : Thorax\\nStade : Stade 2 (phlyctène)\"", timeline);
            using (var db = Db(device))
            {
                // The event and its wound details share one id, since the SuiviPlaie row is looked
                // up by the event's id. A new entry starts with SyncStatus None.
                Evenement evenement = db.Table<Evenement>().Where(e => e.Type == eEvenementType.SuiviPlaies).First();
                Assert.Equal(eSyncStatus.None, evenement.SyncStatus);
                Assert.Equal("Thorax", db.Find<SuiviPlaie>(evenement.EvenementId).Localisation);
            }

            // Opened from the timeline, the form shows the saved values with no Enregistrer menu.
            // Tapping a row then stays on the form instead of opening its picker.
            string read = device.Send("rowtap rvTimeline 1 flTimeline");
            Assert.Contains("rvSuiviPlaies[1]: \"Thorax\"", read);
            Assert.DoesNotContain("menu  Enregistrer", read);
            Assert.Contains("== AddSuiviPlaiesActivity", device.Send("row rvSuiviPlaies 1"));
            Assert.Contains("== TimelineActivity", device.Send("back"));
        }

        [Fact]
        public void The_location_follows_the_figure_s_face_and_is_handed_back()
        {
            using var device = new DeviceProcess(server.Url);
            OpenWound(device);
            string front = device.Send("row rvSuiviPlaies 1");
            Assert.Contains("ivMan  AppCompatImageView  [image=man_front]", front);
            // On the front face, the figure's left-hand label reads Droite; the back face flips it
            // to Gauche.
            Assert.Contains("vLocationLeft  AppCompatTextView  \"Droite\"", front);
            Assert.Contains("etLocation  AppCompatEditText  \"Pied droit\"", device.Send("tap vManPiedDroit"));

            string back = device.Send("tap vLocationBack");
            Assert.Contains("[image=man_back]", back);
            Assert.Contains("vLocationLeft  AppCompatTextView  \"Gauche\"", back);
            // The same hotspot names a different place on each face: Pied droit in front, Talon
            // droit behind.
            Assert.Contains("etLocation  AppCompatEditText  \"Talon droit\"", device.Send("tap vManPiedDroit"));
            // ivDelete empties the location field.
            Assert.Contains("etLocation  AppCompatEditText  \"\"", device.Send("tap ivDelete"));
            device.Send("tap vManHanche");
            device.Send("type etDetail escarre");
            // The detail text follows the location after " - ".
            Assert.Contains("rvSuiviPlaies[1]: \"Sacrum - escarre\"", device.Send("menu OK"));

            // Reopening the picker restores the face last used and the location, without the
            // detail.
            string again = device.Send("row rvSuiviPlaies 1");
            Assert.Contains("[image=man_back]", again);
            Assert.Contains("etLocation  AppCompatEditText  \"Sacrum\"", again);
        }

        [Fact]
        public void The_state_takes_several_tissues_one_exudate_amount_and_the_switches()
        {
            using var device = new DeviceProcess(server.Url);
            OpenWound(device);
            // Row 11 is the Saignant switch, off on a new form.
            Assert.Contains("rvState[11]: \"Saignant\"  [unchecked]", device.Send("row rvSuiviPlaies 3"));
            device.Send("row rvState 1");
            device.Send("row rvState 2");
            device.Send("row rvState 7");
            // Rows 7 and 9 both set the exudate amount and only one is kept, the later tap, giving
            // "exsudat abondant" in the summary.
            device.Send("row rvState 9");
            Assert.Contains("rvState[11]: \"Saignant\"  [checked]", device.Send("row rvState 11"));
            device.Send("type etDetail bords rouges");
            // The summary lists tissues, then the exudate amount, then saignant, then the free
            // detail.
            Assert.Contains("rvSuiviPlaies[3]: \"Nécrose, Fibrine, exsudat abondant, saignant, bords rouges\"", device.Send("menu OK"));

            Assert.Contains("rvState[11]: \"Saignant\"  [checked]", device.Send("row rvSuiviPlaies 3"));
            // Tapping a checked row again clears it: Fibrine and the exudate amount drop out,
            // while Nécrose and the switch stay.
            device.Send("row rvState 2");
            device.Send("row rvState 9");
            Assert.Contains("rvSuiviPlaies[3]: \"Nécrose, saignant, bords rouges\"", device.Send("menu OK"));
            device.Send("row rvSuiviPlaies 3");
            // The switch itself also turns Saignant off, not only its row.
            device.Send("rowtap rvState 11 swState");
            Assert.Contains("rvSuiviPlaies[3]: \"Nécrose, bords rouges\"", device.Send("menu OK"));
        }

        [Fact]
        public void Stage_cleaning_and_bandage_each_hand_back_one_value()
        {
            using var device = new DeviceProcess(server.Url);
            OpenWound(device);
            device.Send("row rvSuiviPlaies 7");
            device.Send("row rvEnums 0");
            // Cleaning keeps one value: row 2 after row 0 replaces it, and the detail follows
            // after " - ".
            device.Send("row rvEnums 2");
            device.Send("type etDetail chlorhexidine");
            Assert.Contains("rvSuiviPlaies[7]: \"Antiseptique - chlorhexidine\"", device.Send("menu OK"));
            device.Send("row rvSuiviPlaies 9");
            device.Send("row rvEnums 3");
            // Picking the same bandage row twice clears it back to "Non renseigné".
            device.Send("row rvEnums 3");
            Assert.Contains("rvSuiviPlaies[9]: \"Non renseigné\"", device.Send("menu OK"));

            string stage = device.Send("row rvSuiviPlaies 5");
            // The stage picker has no detail field.
            Assert.DoesNotContain("etDetail", stage);
            device.Send("row rvEnums 4");
            Assert.Contains("rvSuiviPlaies[5]: \"Inclassable\"", device.Send("menu OK"));
        }

        [Fact]
        public void An_empty_follow_up_is_refused_and_leaving_unsaved_asks_first()
        {
            using var device = new DeviceProcess(server.Url);
            OpenWound(device);
            // Saving with every row unset is refused with an error dialog.
            Assert.Contains("DIALOG Erreur / Renseignez au moins un élément du suivi de plaie.", device.Send("menu Enregistrer"));
            device.Send("dialog OK");

            device.Send("row rvSuiviPlaies 5");
            device.Send("row rvEnums 0");
            // Leaving a picker with a changed choice asks first; Quitter drops the choice and the
            // row stays unset.
            Assert.Contains("sans enregistrer cet élément ?", device.Send("back"));
            Assert.Contains("rvSuiviPlaies[5]: \"Non renseigné\"", device.Send("dialog Quitter"));

            device.Send("row rvSuiviPlaies 5");
            device.Send("row rvEnums 0");
            device.Send("menu OK");
            // Once a value has been handed back, leaving the form itself asks, and Annuler stays
            // on it.
            Assert.Contains("DIALOG Modifications non enregistrées / Voulez-vous quitter sans enregistrer ce suivi de plaie ?", device.Send("back"));
            Assert.Contains("== AddSuiviPlaiesActivity", device.Send("dialog Annuler"));
            device.Send("back");
            Assert.Contains("== AddElement", device.Send("dialog Quitter"));
            // Quitting the form discards it, so the timeline stays empty.
            Assert.Contains("rvTimeline  RecyclerView  [0 rows]", device.Send("back"));
        }
    }
}
