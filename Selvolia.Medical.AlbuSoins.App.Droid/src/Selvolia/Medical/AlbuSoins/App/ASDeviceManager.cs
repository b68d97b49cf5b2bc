using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The app's links: albudoc:/patient/{patientId} opens that patient's timeline, when this device holds it;
    /// albudoc:/share/{shareId} receives that share, as scanning its QR code does.
    /// </summary>
    public class ASDeviceManager : DeviceManager
    {
        public override void HandleDeepLinking(string _uri, bool _navigate)
        {
            // A share's link is received as its scanned QR code is, with the network version.
            if (DisplayQRCodeViewModel.GetShareId(_uri) != null)
            {
                if (Factory.Singleton.InAppManager.ShowAlbuSoinsReseauPopupIfNeeded())
                {
                    new QRCodeScannerViewModel().OnScanned(_uri);
                }
                return;
            }
            Guid? patientId = GetPatientId(_uri);
            if (patientId == null || Factory.Singleton.DatabaseManager.Find<Patient>(patientId.Value) == null)
            {
                Factory.Singleton.UIHelper.ShowInfoNotModal("Ce lien ne peut pas être ouvert.");
                return;
            }
            // The timeline reads it once when it opens.
            SettingsHelper.DeepLinkPatientId = patientId.Value;
            if (_navigate)
            {
                Factory.Singleton.Navigator.StartView(eViewKind.Timeline);
            }
        }

        /// <summary>
        /// The device's last known position (satellites, else network); null when unknown.
        /// </summary>
        public static Location GetLastKnownLocation()
        {
            var locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
            return locationManager.GetLastKnownLocation(LocationManager.GpsProvider) ?? locationManager.GetLastKnownLocation(LocationManager.NetworkProvider);
        }

        private static Guid? GetPatientId(string _uri)
        {
            string[] parts = _uri.Substring(_uri.IndexOf(':') + 1).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            int index = Array.FindIndex(parts, p => p.Equals("patient", StringComparison.OrdinalIgnoreCase));
            return index >= 0 && index + 1 < parts.Length && Guid.TryParse(parts[index + 1], out Guid id) ? id : (Guid?)null;
        }
    }
}
