/*
 * Creates or edits a photo entry. Opened from the add-entry list it starts empty for that patient;
 * opened from the picture display it loads the existing entry, which turns the title and SavePhoto
 * into editing. The photo picker's result replaces the photo path, and SavePhoto keeps the file
 * under the entry's id before inserting or updating the row.
 */
using System;
using System.Windows.Input;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Adds a photo (taken or picked) with a description and keywords to the patient's timeline, or
    /// edits one opened from it.
    /// </summary>
    public class AddPhotoViewModel : ViewModel
    {
        /// <summary>
        /// Null while adding; set by Load when editing an existing entry.
        /// </summary>
        private Evenement evenement;
        private string photoPath, description, tags;

        public AddPhotoViewModel()
        {
            AddInitiator<AddElementViewModel>(vm => PatientId = vm.PatientId);
            AddInitiator<DisplayPictureViewModel>(vm => Load(vm.EventId));
        }

        public Guid PatientId { get; private set; }

        public override string ScreenTitle
        {
            get
            {
                return evenement == null ? "Nouvelle photo" : "Modifier la photo";
            }
        }

        /// <summary>
        /// The photo chosen; before one is, the photo icon to touch.
        /// </summary>
        [ImageBinding(UIComponentName = "ivwPhoto", Type = eImageSourceType.ValueDetermined, Way = eBindingWay.OneWay, Target = "TimelinePhotoSize")]
        public string PhotoPath
        {
            get
            {
                // The icon fallback is only for display; SavePhoto tests the field, so the icon is
                // never saved as a photo.
                return photoPath ?? "ic_timeline_photo";
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref photoPath, value);
            }
        }

        [CommandBinding(UIComponentName = "ivwPhoto")]
        public ICommand PickPhotoCommand
        {
            get
            {
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.PhotoPicker));
            }
        }

        [TWPropertyBinding(UIComponentName = "edtDescription")]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref description, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtTag")]
        public string Tags
        {
            get
            {
                return tags;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref tags, value);
            }
        }

        private void Load(Guid _eventId)
        {
            evenement = Factory.DatabaseManager.Find<Evenement>(_eventId);
            PatientId = evenement.PatientId;
            // Fields are set directly, so no change notifications are raised while loading.
            photoPath = evenement.Fichier;
            description = evenement.Description;
            tags = evenement.Tags;
        }

        public override void OnResult(object _vm)
        {
            // A picker closed without a selection leaves the current photo in place.
            if (_vm is PhotoPickerViewModel picker && picker.SelectedPhotoPath != null)
            {
                PhotoPath = picker.SelectedPhotoPath;
            }
        }

        /// <summary>
        /// The photo is copied into the app's data folder.
        /// </summary>
        public void SavePhoto()
        {
            if (photoPath == null)
            {
                Factory.UIHelper.ShowError("Prenez ou choisissez une photo.");
                return;
            }
            bool isNew = evenement == null;
            if (isNew)
            {
                // The entry is created before the file is kept, since the kept file is named after
                // its id.
                evenement = new Evenement(PatientId, eEvenementType.Photo);
            }
            else if (evenement.SyncStatus == eSyncStatus.Synced)
            {
                // Only a synced row is marked to push; a row still None or PushNeeded keeps its
                // status.
                evenement.SyncStatus = eSyncStatus.PushNeeded;
            }
            // The stored path is the one PhotoFiles.Keep returns, not the picked one.
            evenement.Fichier = PhotoFiles.Keep(photoPath, evenement.EvenementId);
            // Null stays null; a blank description or tag list is stored as "".
            evenement.Description = Description?.Trim();
            evenement.Tags = Tags?.Trim();
            if (isNew)
            {
                Factory.DatabaseManager.Insert(evenement);
            }
            else
            {
                Factory.DatabaseManager.Update(evenement);
            }
            Factory.Navigator.CloseView(this);
        }
    }
}
