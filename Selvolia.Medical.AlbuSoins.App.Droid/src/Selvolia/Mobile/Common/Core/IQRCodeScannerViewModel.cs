namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// A scanner screen's view model: gets the text of each code scanned.
    /// </summary>
    public interface IQRCodeScannerViewModel
    {
        void OnScanned(string _text);
    }
}
