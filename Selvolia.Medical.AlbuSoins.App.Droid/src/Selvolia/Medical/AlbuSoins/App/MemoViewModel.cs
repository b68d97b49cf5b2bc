/*
 * Records a voice memo with Android's MediaRecorder and saves it as a Memo event of the patient
 * taken from the add-element screen. The memo id is fixed when the view model is built and names
 * both the file and the event, so the saved event points at the file just recorded. The record
 * button starts or stops recording, and HasRecord switches which controls are visible. SaveMemo
 * inserts the event and marks the memo as saved. OnDestroyed releases any recorder and deletes the
 * file unless the memo was saved.
 */
using System;
using System.IO;
using System.Windows.Input;
using Android.Media;
using ReactiveUI;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Records a voice memo with a description into the patient's timeline. The recording goes to
    /// the app's data folder (Memos/{id}.m4a) and is deleted if the memo is not saved.
    /// </summary>
    public class MemoViewModel : ViewModel
    {
        /// <summary>
        /// The path depends only on this id, so recording again writes to the same file.
        /// </summary>
        private readonly Guid memoId = Guid.NewGuid();
        private MediaRecorder recorder;
        private bool isRecording, hasRecord, saved;
        private string description;

        public MemoViewModel()
        {
            AddInitiator<AddElementViewModel>(vm => PatientId = vm.PatientId);
        }

        public Guid PatientId { get; private set; }

        public override string ScreenTitle
        {
            get
            {
                return "Mémo vocal";
            }
        }

        private string RecordPath
        {
            get
            {
                // For example, the Memos folder under the data folder, holding a file named after
                // the memo id with the .m4a extension.
                return Path.Combine(AppStorage.DataFolder, "Memos", memoId + ".m4a");
            }
        }

        private bool IsRecording
        {
            get
            {
                return isRecording;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref isRecording, value);
                // The icon is derived from IsRecording, so its binding has to be notified as well.
                this.RaisePropertyChanged(nameof(RecordIconPath));
            }
        }

        [ImageBinding(UIComponentName = "btRecordMemo", Type = eImageSourceType.ValueDetermined, Way = eBindingWay.OneWay)]
        public string RecordIconPath
        {
            get
            {
                // The stop icon shows while recording and the record icon otherwise.
                return IsRecording ? "ic_memo_stop" : "ic_memo_record";
            }
        }

        [CommandBinding(UIComponentName = "btRecordMemo")]
        public ICommand RecordCommand
        {
            get
            {
                return BuildCommand(() =>
                {
                    if (IsRecording)
                    {
                        StopRecording();
                    }
                    else
                    {
                        StartRecording();
                    }
                });
            }
        }

        /// <summary>
        /// The record button shows until a memo is recorded, then the button to record it again.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "flRecordMemo", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool CanRecord
        {
            get
            {
                return !HasRecord;
            }
        }

        [OWPropertyBinding(UIComponentName = "buttonMemoNewRecord", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool HasRecord
        {
            get
            {
                return hasRecord;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref hasRecord, value);
                // CanRecord is the inverse, so the two controls' visibility changes together.
                this.RaisePropertyChanged(nameof(CanRecord));
            }
        }

        [CommandBinding(UIComponentName = "buttonMemoNewRecord")]
        public ICommand NewRecordCommand
        {
            get
            {
                // The earlier file stays at RecordPath until the next recording writes over it or
                // the unsaved screen is destroyed. Saving now fails because HasRecord is false.
                return BuildCommand(() => HasRecord = false);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtMemoDescription")]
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

        private void StartRecording()
        {
            // CreateDirectory does nothing if the folder already exists. The recorder needs the
            // folder to exist before it can write the file.
            Directory.CreateDirectory(Path.GetDirectoryName(RecordPath));
            // MediaRecorder needs this order: audio source, then output format, then encoder and
            // output file, then Prepare and Start.
            recorder = new MediaRecorder();
            recorder.SetAudioSource(AudioSource.Mic);
            recorder.SetOutputFormat(OutputFormat.Mpeg4);
            recorder.SetAudioEncoder(AudioEncoder.Aac);
            recorder.SetOutputFile(RecordPath);
            try
            {
                recorder.Prepare();
                recorder.Start();
            }
            catch (Exception)
            {
                // On failure the recorder is released and cleared, so IsRecording stays false and
                // OnDestroyed has nothing to release.
                recorder.Release();
                recorder = null;
                Factory.UIHelper.ShowError("Le micro n'est pas disponible.");
                return;
            }
            IsRecording = true;
        }

        private void StopRecording()
        {
            recorder.Stop();
            recorder.Release();
            // The recorder is cleared so OnDestroyed does not release it a second time.
            recorder = null;
            IsRecording = false;
            HasRecord = true;
        }

        /// <summary>
        /// A recording still going is stopped and kept.
        /// </summary>
        public void SaveMemo()
        {
            // A recording still running is finished first, so the file is complete and HasRecord
            // is true.
            if (IsRecording)
            {
                StopRecording();
            }
            if (!HasRecord)
            {
                Factory.UIHelper.ShowError("Enregistrez d'abord le mémo.");
                return;
            }
            // The event reuses the memo id and stores the file path. A null description stays
            // null, and any other is trimmed.
            Factory.DatabaseManager.Insert(new Evenement(PatientId, eEvenementType.Memo)
            {
                EvenementId = memoId, Fichier = RecordPath, Description = Description?.Trim()
            });
            // The flag is set before closing, so OnDestroyed keeps the file.
            saved = true;
            Factory.Navigator.CloseView(this);
        }

        public override void OnDestroyed()
        {
            // If the screen closes mid-recording, the recorder is released here, and the unsaved
            // file is then deleted.
            recorder?.Release();
            if (!saved && File.Exists(RecordPath))
            {
                File.Delete(RecordPath);
            }
        }
    }
}
