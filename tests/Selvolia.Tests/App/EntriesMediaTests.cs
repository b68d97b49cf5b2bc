/*
 * Drives a device process against the server by sending it text commands (tap, row, rowtap, type,
 * menu, dialog, back, camera, microphone) and asserting on the screen dump each command returns.
 * Each test opens a fresh patient's timeline, opens the add list with btAddElement, and picks the
 * note (row 0), photo (row 1) or memo (row 2) screen. Besides the dumps, the tests check the files
 * the app writes under the device's DataDir: gallery images in Pictures, kept copies in Photos,
 * recordings in Memos. Files are matched by their text content.
 */
using System;
using System.IO;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Xunit;
using static Selvolia.Tests.App.Steps;

namespace Selvolia.Tests.App
{
    /// <summary>Notes, photos (gallery, camera, picture screen) and voice memos, added from the timeline's add button.</summary>
    [Collection(AppCollection.Name)]
    public class EntriesMediaTests : AppTests
    {
        public EntriesMediaTests(ServerProcess _server) : base(_server)
        {
        }

        /// <summary>
        /// Writes an image file under DataDir/Pictures whose content is its own name, so a copy the
        /// app makes elsewhere can be identified with File.ReadAllText. It returns the full path,
        /// which the image= assertions compare against.
        /// </summary>
        private static string Gallery(DeviceProcess _device, string _name)
        {
            string file = Path.Combine(_device.DataDir, "Pictures", _name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, _name);
            return file;
        }

        [Fact]
        public void A_note_is_saved_into_the_timeline_and_leaving_it_unsaved_asks_first()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            device.Send("tap btAddElement");
            Assert.Contains("== AddNoteActivity: Note", device.Send("row rvElements 0"));
            // Saving an empty note is refused with a dialog, and the next command has to dismiss
            // that dialog with OK.
            Assert.Contains("Saisissez le texte de la note.", device.Send("menu Enregistrer"));
            device.Send("dialog OK");
            device.Send("type edtNote Pansement refait");
            // Backing out with unsaved text asks for confirmation. Choosing Annuler keeps the note
            // screen open, so the following save still applies to the typed text.
            Assert.Contains("Voulez-vous quitter sans enregistrer cette note ?", device.Send("back"));
            device.Send("dialog Annuler");
            string timeline = device.Send("menu Enregistrer");
            Assert.Contains("== TimelineActivity", timeline);
            Assert.Contains("rvTimeline[1]: \"Note\"", timeline);
            Assert.Contains("\"Pansement refait\"", timeline);
        }

        [Fact]
        public void A_gallery_photo_is_copied_shown_full_size_with_its_comments_and_edited_from_there()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            string picked = Gallery(device, "jambe.jpg");
            device.Send("tap btAddElement");
            device.Send("row rvElements 1");
            // In the picker, the gallery file is expected at row 1. Row 0 is the camera entry, as
            // the camera test uses it.
            Assert.Contains("rvPhotoPicker[1]: \"jambe.jpg\"", device.Send("tap ivwPhoto"));
            Assert.Contains("image=" + picked, device.Send("row rvPhotoPicker 1"));
            device.Send("type edtDescription Talon gauche");
            device.Send("type edtTag plaie, talon");
            Assert.Contains("\"Photo\"", device.Send("menu Sauvegarder photo"));

            // Single() requires exactly one file in Photos, and its content must match the picked
            // file. This shows the picture was copied rather than referenced in place.
            string kept = Directory.GetFiles(Path.Combine(device.DataDir, "Photos")).Single();
            Assert.Equal("jambe.jpg", File.ReadAllText(kept));
            // Tapping the flTimeline element of the new entry opens the full-size picture. Its
            // caption joins the description and the tags with a newline.
            string picture = device.Send("rowtap rvTimeline 1 flTimeline");
            Assert.Contains("ivwDisplayPicture  ImageView  [image=" + kept + "]", picture);
            Assert.Contains("\"Talon gauche\\nMots-clés : plaie, talon\"", picture);

            // Modifier on the picture screen opens the photo form, prefilled with the saved tags.
            Assert.Contains("edtTag  AppCompatEditText  \"plaie, talon\"", device.Send("menu Modifier"));
            device.Send("type edtDescription Talon droit");
            Gallery(device, "pied.png");
            device.Send("tap ivwPhoto");
            device.Send("row rvPhotoPicker 1");
            Assert.Contains("\"Talon droit\\nMots-clés : plaie, talon\"", device.Send("menu Sauvegarder photo"));
            Assert.Contains("\"Talon droit\"", device.Send("back"));
            // Photos still holds a single file, now with pied.png's content. Replacing the photo
            // therefore leaves no older copy behind.
            Assert.Equal("pied.png", File.ReadAllText(Directory.GetFiles(Path.Combine(device.DataDir, "Photos")).Single()));
        }

        [Fact]
        public void The_camera_takes_the_photo_into_the_gallery_and_a_photo_is_required()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            device.Send("tap btAddElement");
            device.Send("row rvElements 1");
            Assert.Contains("Prenez ou choisissez une photo.", device.Send("menu Sauvegarder photo"));
            device.Send("dialog OK");
            device.Send("tap ivwPhoto");
            // Until a camera file is given, choosing the camera row leaves the picker open.
            Assert.Contains("== PhotoPickerActivity", device.Send("row rvPhotoPicker 0"));

            string shot = Path.Combine(device.DataDir, "shot.jpg");
            File.WriteAllText(shot, "shot");
            // Gives the device a file to return as the camera's shot. Row 0 then goes back to the
            // photo form, and the shot is stored in Pictures under an IMG_ name with the same
            // content.
            device.Send("camera " + shot);
            Assert.Contains("== AddPhotoActivity", device.Send("row rvPhotoPicker 0"));
            string taken = Directory.GetFiles(Path.Combine(device.DataDir, "Pictures"), "IMG_*.jpg").Single();
            Assert.Equal("shot", File.ReadAllText(taken));
            Assert.Contains("rvTimeline[1]: \"Photo\"", device.Send("menu Sauvegarder photo"));
        }

        [Fact]
        public void The_patient_form_takes_its_photo_from_the_picker()
        {
            using var device = new DeviceProcess(server.Url);
            Gallery(device, "visage.png");
            // The callback's steps run while the patient form is open, as its own assertions show.
            // There the photo frame opens the picker and row 1 picks visage.png.
            string timeline = OpenTimeline(device, "Dupont", () =>
            {
                Assert.Contains("== PhotoPickerActivity", device.Send("tap flPhoto"));
                Assert.Contains("== PatientFormActivity", device.Send("row rvPhotoPicker 1"));
            });
            string kept = Directory.GetFiles(Path.Combine(device.DataDir, "Photos")).Single();
            Assert.Contains("ivwAvatar  ImageView  [image=" + kept + "]", timeline);
        }

        [Fact]
        public void Only_its_author_may_edit_a_photo()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            // Seeds a synced photo whose AuteurId is a new random id, so its author is not the
            // account on this device.
            Seed(device, p => new object[]
            {
                new Evenement
                {
                    EvenementId = Guid.NewGuid(), PatientId = p, DateCreation = DateTime.Now,
                    AuteurId = Guid.NewGuid(), Type = eEvenementType.Photo, Fichier = Gallery(device, "autre.jpg"), SyncStatus = eSyncStatus.Synced
                }
            });
            device.Send("tap btAddElement");
            device.Send("back");
            string picture = device.Send("rowtap rvTimeline 1 flTimeline");
            Assert.Contains("== DisplayPictureActivity", picture);
            // For a photo by another author, the picture screen offers no Modifier menu.
            Assert.DoesNotContain("menu  Modifier", picture);
        }

        [Fact]
        public void A_memo_is_recorded_saved_and_played_from_the_timeline()
        {
            using var device = new DeviceProcess(server.Url);
            OpenTimeline(device);
            device.Send("tap btAddElement");
            Assert.Contains("btRecordMemo  AppCompatImageView  [image=ic_memo_record]", device.Send("row rvElements 2"));
            Assert.Contains("Enregistrez d'abord le mémo.", device.Send("menu Sauvegarder mémo"));
            device.Send("dialog OK");
            // With no microphone file supplied yet, recording fails with a dialog.
            Assert.Contains("Le micro n'est pas disponible.", device.Send("tap btRecordMemo"));
            device.Send("dialog OK");

            string voice = Path.Combine(device.DataDir, "voice.m4a");
            File.WriteAllText(voice, "voice");
            device.Send("microphone " + voice);
            // The first tap starts recording, which shows the stop icon. The second tap stops it
            // and offers a new recording.
            Assert.Contains("[image=ic_memo_stop]", device.Send("tap btRecordMemo"));
            Assert.Contains("buttonMemoNewRecord  AppButton", device.Send("tap btRecordMemo"));
            device.Send("type edtMemoDescription Consignes");
            Assert.Contains("rvTimeline[1]: \"Mémo vocal\"", device.Send("menu Sauvegarder mémo"));

            string memo = Directory.GetFiles(Path.Combine(device.DataDir, "Memos")).Single();
            Assert.Equal("voice", File.ReadAllText(memo));
            // Tapping a memo entry plays the file copied into Memos. A second tap stops it, so
            // "playing" is gone from the next dump.
            Assert.Contains("playing  \"" + memo + "\"", device.Send("rowtap rvTimeline 1 flTimeline"));
            Assert.DoesNotContain("playing", device.Send("rowtap rvTimeline 1 flTimeline"));
        }
    }
}
