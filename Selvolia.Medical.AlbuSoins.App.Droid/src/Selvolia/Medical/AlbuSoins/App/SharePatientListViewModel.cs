using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro.Core.Synchro;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Picks the patients to share (those handed by the calling screen come selected); sharing sends their
    /// changes to the server, makes the share there, then shows its QR code.
    /// </summary>
    public class SharePatientListViewModel : CheckablePatientListViewModel
    {

        public SharePatientListViewModel()
        {
            AddInitiator<ShareablePatientViewModel>(vm => Array.ForEach(vm.PatientIdsToShare, Select));
            Load();
        }

        public override string ScreenTitle
        {
            get
            {
                return "Partager des patients";
            }
        }

        /// <summary>
        /// The share made, which the QR code screen shows.
        /// </summary>
        public Guid ShareId { get; private set; }

        /// <summary>
        /// The message when the user has no patient to share.
        /// </summary>
        protected override string NoPatientText
        {
            get
            {
                return "Vous n'avez aucun patient à partager.";
            }
        }

        [CommandBinding(UIComponentName = "fab")]
        public ICommand ShareCommand
        {
            get
            {
                return BuildCommand(Share);
            }
        }

        /// <summary>
        /// The user's patients, but the sample one (read-only) and those deleted.
        /// </summary>
        protected override Task<List<Patient>> LoadPatients()
        {
            return Task.Run(() => Factory.DatabaseManager.Table<Patient>().Where(p => p.SyncStatus != eSyncStatus.Deleted && p.PatientId != GlobalConsts.PatientSampleId).ToList());
        }

        private async void Share()
        {
            Guid[] patientIds = SelectedPatientIds;
            if (patientIds.Length == 0)
            {
                ASUiHelper.ShowInfoDialog("Sélectionnez les patients à partager.");
                return;
            }
            Loading = true;
            try
            {
                SyncResult failed = await Task.Run(() => patientIds.Select(Push).FirstOrDefault(r => !r.IsSuccess));
                if (failed != null)
                {
                    throw new Exception(failed.Message);
                }
                ShareId = (await Factory.RemoteManager.AlbuSoins.GetItem<ShareResult>("Share/Create", new { SettingsHelper.UserId, PatientIds = patientIds })).Data.ShareId;
                Factory.Navigator.StartView(eViewKind.DisplayQRCode);
            }
            catch (Exception ex)
            {
                ASUiHelper.ShowRemoteError(ex);
            }
            Loading = false;
        }

        private static SyncResult Push(Guid _patientId)
        {
            SyncResult result = null;
            SynchronizerManager.New().TimelinePush(_patientId, r => result = r);
            return result;
        }

        /// <summary>
        /// The server's answer to Share/Create: the share made.
        /// </summary>
        public class ShareResult
        {
            public Guid ShareId { get; set; }
        }
    }
}
