/*
 * Builds the Android implementations of the app's shared services. The private constructor maps
 * each view kind to the activity type the navigator starts for it. It then sets the binder,
 * navigator, UI helper, device manager and purchase manager on the base factory. CreateSingleton
 * is the only public way to build one: it replaces Singleton and then asks the purchase manager to
 * check the network version. That order matters, because the manager finds the screen in front
 * through Factory.Singleton.Navigator.
 */
using Android.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// The app's services on Android, with the screen of each view kind.
    /// </summary>
    public class DroidFactory : Factory
    {
        /// <summary>
        /// Private, so a factory is only made through CreateSingleton. The two marks go to the base
        /// factory untouched.
        /// </summary>
        private DroidFactory(eSoftwareMark _softwareMark, eSubSoftwareMark _subSoftwareMark) : base(_softwareMark, _subSoftwareMark)
        {
            // Each Register call pairs one eViewKind with the Activity subclass opened for it. A
            // new screen needs its own line here as well as its view kind.
            var navigator = new DroidNavigator<eViewKind>();
            navigator.Register(eViewKind.Login, typeof(LoginActivityBase));
            navigator.Register(eViewKind.InscrClientType, typeof(InscrClientTypeActivity));
            navigator.Register(eViewKind.Home, typeof(HomeActivity));
            navigator.Register(eViewKind.TextDisplay, typeof(TextDisplayActivity));
            navigator.Register(eViewKind.PatientsList, typeof(PatientsListActivity));
            navigator.Register(eViewKind.PatientForm, typeof(PatientFormActivity));
            navigator.Register(eViewKind.SelectCabinet, typeof(SelectCabinetActivity));
            navigator.Register(eViewKind.SeePatient, typeof(SeePatientActivity));
            navigator.Register(eViewKind.Timeline, typeof(TimelineActivity));
            navigator.Register(eViewKind.AddElement, typeof(AddElement));
            navigator.Register(eViewKind.AddNote, typeof(AddNoteActivity));
            navigator.Register(eViewKind.AddPhoto, typeof(AddPhotoActivity));
            navigator.Register(eViewKind.PhotoPicker, typeof(PhotoPickerActivity));
            navigator.Register(eViewKind.DisplayPicture, typeof(DisplayPictureActivity));
            navigator.Register(eViewKind.Memo, typeof(MemoActivity));
            navigator.Register(eViewKind.DateTimePicker, typeof(DateTimePickerActivity));
            navigator.Register(eViewKind.SelectConstanteType, typeof(SelectConstanteTypeActivity));
            navigator.Register(eViewKind.AddConstante, typeof(AddConstanteActivity));
            navigator.Register(eViewKind.AddNewConstante, typeof(AddNewConstanteActivity));
            navigator.Register(eViewKind.ConstanteChart, typeof(ConstanteChartActivity));
            navigator.Register(eViewKind.SelectSoinType, typeof(SelectSoinTypeActivity));
            navigator.Register(eViewKind.AddNewSoin, typeof(AddNewSoinActivity));
            navigator.Register(eViewKind.NetworkVersion, typeof(NetworkVersionActivity));
            navigator.Register(eViewKind.SharePatient, typeof(SharePatientActivity));
            navigator.Register(eViewKind.DisplayQRCode, typeof(DisplayQRCodeActivity));
            navigator.Register(eViewKind.ShareReceivePatient, typeof(ShareReceivePatientActivity));
            navigator.Register(eViewKind.ReceivePatientIllustration, typeof(ReceivePatientIllustrationActivity));
            navigator.Register(eViewKind.QrCodeScanner, typeof(QrCodeScannerActivity));
            navigator.Register(eViewKind.ImportSharePatient, typeof(ImportSharePatientActivity));
            navigator.Register(eViewKind.ImportPatient, typeof(ImportPatientActivity));
            navigator.Register(eViewKind.DisplayLogs, typeof(DisplayLogsActivity));
            navigator.Register(eViewKind.DisplayLog, typeof(DisplayLogActivity));
            navigator.Register(eViewKind.AddSuiviPlaies, typeof(AddSuiviPlaiesActivity));
            navigator.Register(eViewKind.AddNewSequence, typeof(AddNewSequenceActivity));
            navigator.Register(eViewKind.SequenceRecap, typeof(SequenceRecapActivity));
            navigator.Register(eViewKind.SelectLocalisation, typeof(SelectLocalisationActivity));
            navigator.Register(eViewKind.SelectState, typeof(SelectStateActivity));
            navigator.Register(eViewKind.SelectStage, typeof(SelectStageActivity));
            navigator.Register(eViewKind.SelectCleaning, typeof(SelectCleaningActivity));
            navigator.Register(eViewKind.SelectBandage, typeof(SelectBandageActivity));
            navigator.Register(eViewKind.SelectTreatment, typeof(SelectTreatmentActivity));
            navigator.Register(eViewKind.NewTreatment, typeof(NewTreatmentActivity));
            navigator.Register(eViewKind.SeeTreatment, typeof(SeeTreatmentActivity));
            navigator.Register(eViewKind.ExportTimelineInfo, typeof(ExportTimelineInfoActivity));
            navigator.Register(eViewKind.ExportTimelineDate, typeof(ExportTimelineDateActivity));
            navigator.Register(eViewKind.ExportTimelineSelection, typeof(ExportTimelineSelectionActivity));
            navigator.Register(eViewKind.Report, typeof(ReportActivity));
            Binder = new DroidBinder();
            Navigator = navigator;
            // The helper gets a function rather than an activity. Each dialog is then shown on
            // whichever activity is in front at the time of the call, not the one present when the
            // factory was built.
            UIHelper = new DroidUIHelper(() => navigator.GetCurrentView<Activity>());
            DeviceManager = new ASDeviceManager();
            // Building the manager opens no billing connection; its Connect does that on the first
            // check or purchase.
            InAppManager = new DroidInAppPurchaseManager();
        }

        /// <summary>
        /// Makes a new factory the app's one. The previous one's database connection is left to the garbage
        /// collector, as a sync still running may be using it.
        /// </summary>
        public static void CreateSingleton(eSoftwareMark _softwareMark, eSubSoftwareMark _subSoftwareMark)
        {
            // Assigned before the check below, because that check reaches the current activity
            // through Factory.Singleton. Without this order, it would read the previous factory or
            // null.
            Singleton = new DroidFactory(_softwareMark, _subSoftwareMark);
            // The returned Task is not awaited. The Android check completes synchronously before
            // returning an already completed task.
            Singleton.InAppManager.CheckNetworkVersion();
        }
    }
}
