using System;
using System.IO;
using System.Windows.Input;
using Selvolia.Mobile.Common.Core;
using ZXing;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A share's QR code: the link a colleague scans to receive the patients, which can also be sent to them.
    /// </summary>
    public class DisplayQRCodeViewModel : ViewModel
    {
        public const string ShareLinkPrefix = "albudoc:/share/";

        public DisplayQRCodeViewModel()
        {
            AddInitiator<SharePatientListViewModel>(vm =>
            {
                ShareLink = ShareLinkPrefix + vm.ShareId.ToString("N");
                QRCodeImagePath = Path.Combine(AppStorage.DataFolder, "qrcode.svg");
                var writer = new BarcodeWriterSvg { Format = BarcodeFormat.QR_CODE, Options = { Width = 300, Height = 300 } };
                File.WriteAllText(QRCodeImagePath, writer.Write(ShareLink).Content);
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return "QR code du partage";
            }
        }

        private string ShareLink { get; set; }

        [ImageBinding(UIComponentName = "ivwQRCodeImage")]
        public string QRCodeImagePath { get; private set; }

        [CommandBinding(UIComponentName = "btSendToDoc")]
        public ICommand SendToDocCommand
        {
            get
            {
                return BuildCommand(() => Send("Docteur, voici le dossier de nos patients communs."));
            }
        }

        [CommandBinding(UIComponentName = "btSendToNurse")]
        public ICommand SendToNurseCommand
        {
            get
            {
                return BuildCommand(() => Send("Voici le dossier de nos patients communs."));
            }
        }

        /// <summary>
        /// Sends the share's link through another app.
        /// </summary>
        public void ShareQRCode()
        {
            Factory.UIHelper.ShareText("Partage de patients", ShareLink);
        }

        private void Send(string _message)
        {
            Factory.UIHelper.ShareText("Partage de patients", $"{_message} Ouvrez ce lien ou scannez-le dans {GlobalConsts.SoftwareName} (Recevoir des patients) : {ShareLink}");
        }

        /// <summary>
        /// The share named by a scanned or opened link; null when the text is not a share's link.
        /// </summary>
        public static Guid? GetShareId(string _link)
        {
            return _link != null && _link.StartsWith(ShareLinkPrefix, StringComparison.OrdinalIgnoreCase) && Guid.TryParse(_link.Substring(ShareLinkPrefix.Length).Trim(), out Guid id) ? id : (Guid?)null;
        }
    }
}
