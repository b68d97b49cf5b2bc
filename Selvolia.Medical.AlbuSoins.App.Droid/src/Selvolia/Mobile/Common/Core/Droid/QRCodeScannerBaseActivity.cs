using Android.OS;
using Android.Views;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// A screen scanning QR codes: the scanner fragment goes in the container the subclass names, with its
    /// overlay; each code read goes to the view model.
    /// </summary>
    public abstract class QRCodeScannerBaseActivity<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey> : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey>
        where TView : QRCodeScannerBaseActivity<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey>
        where TViewModel : class, IQRCodeScannerViewModel, new()
        where TFactory : Factory<TFactory, TViewKind, TDb, TLog, TKey>
    {
        public QRCodeScannerFragment ScannerFragment { get; private set; }

        protected abstract int GetFragmentContainerId();

        protected abstract View GetOverlay();

        protected override void OnViewModelInstanciated(Bundle _bundle)
        {
            ScannerFragment = new QRCodeScannerFragment(GetOverlay(), ViewModel.OnScanned);
            SupportFragmentManager.BeginTransaction().Replace(GetFragmentContainerId(), ScannerFragment).Commit();
        }
    }
}
