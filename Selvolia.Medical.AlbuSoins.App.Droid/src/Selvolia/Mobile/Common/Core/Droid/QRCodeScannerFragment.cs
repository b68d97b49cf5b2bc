/*
 * Opens a code scanner when the fragment resumes and releases it when it pauses, so the scanner
 * exists only while the fragment is in front. The view is a bare frame holding the overlay, or
 * empty without one. Each text read is posted to the UI thread before the listener gets it.
 */
using System;
using Android.Hardware;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// The camera's preview with the overlay above it; while shown, the codes the camera reads go to the
    /// listener on the UI thread.
    /// </summary>
    public class QRCodeScannerFragment : Fragment
    {
        private readonly View overlay;
        private readonly Action<string> onScanned;
        private CodeScanner scanner;

        public QRCodeScannerFragment(View _overlay, Action<string> _onScanned)
        {
            overlay = _overlay;
            onScanned = _onScanned;
        }

        public override View OnCreateView(LayoutInflater _inflater, ViewGroup _container, Bundle _savedInstanceState)
        {
            var preview = new FrameLayout(Context);
            if (overlay != null)
            {
                preview.AddView(overlay);
            }
            return preview;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The hop lets the listener touch views whatever thread the scanner reports on.
            scanner = CodeScanner.Open(text => Activity.RunOnUiThread(() => onScanned(text)));
        }

        public override void OnPause()
        {
            scanner?.Release();
            // Left null, ToggleTorch does nothing while paused, and the next pause does not
            // release it twice.
            scanner = null;
            base.OnPause();
        }

        public void ToggleTorch()
        {
            if (scanner != null)
            {
                scanner.Torch = !scanner.Torch;
            }
        }
    }
}
