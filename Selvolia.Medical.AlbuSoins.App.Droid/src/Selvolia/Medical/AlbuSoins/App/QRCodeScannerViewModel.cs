/*
 * Takes the text of a scanned QR code and asks DisplayQRCodeViewModel.GetShareId for a share id.
 * The id and the user's id are posted to the server's Share/Receive call, and on success the
 * shared-patients import screen opens. The receiving flag keeps scans that overlap from posting
 * twice while a call is running. When the import screen hands a result back, the scanner closes.
 */
using System;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Scans a colleague's share QR code: the share is received by the user, whose shared patients then show.
    /// </summary>
    public class QRCodeScannerViewModel : ViewModel, IQRCodeScannerViewModel
    {
        private bool receiving;

        public override string ScreenTitle
        {
            get
            {
                return "Scanner un QR code";
            }
        }

        [OWPropertyBinding(UIComponentName = "tvScanQrCodeExplanation")]
        public string Explanation
        {
            get
            {
                return "Visez le QR code affiché par votre collègue sur son écran de partage.";
            }
        }

        public async void OnScanned(string _text)
        {
            Guid? shareId = DisplayQRCodeViewModel.GetShareId(_text);
            // A text with no share id only gets a non-modal notice and makes no server call.
            if (shareId == null)
            {
                Factory.UIHelper.ShowInfoNotModal("Ce QR code n'est pas un partage de patients.");
                return;
            }
            // This check comes after the id is read, so a foreign code still shows its notice
            // while a share is being received. A second valid scan during that time is dropped.
            if (receiving)
            {
                return;
            }
            receiving = true;
            try
            {
                await Factory.RemoteManager.AlbuSoins.GetResult("Share/Receive", new { SettingsHelper.UserId, ShareId = shareId.Value });
                Factory.Navigator.StartView(eViewKind.ImportSharePatient);
            }
            catch (Exception ex)
            {
                ASUiHelper.ShowRemoteError(ex);
            }
            // Reset after success and after any caught exception, so a failed receive lets the
            // next scan try again.
            receiving = false;
        }

        /// <summary>
        /// Back from the shared patients: the scan is done.
        /// </summary>
        public override void OnResult(object _vm)
        {
            Factory.Navigator.CloseView(this);
        }
    }
}
