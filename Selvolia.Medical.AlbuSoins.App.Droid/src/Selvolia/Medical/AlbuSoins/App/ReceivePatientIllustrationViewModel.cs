/*
 * Explains receiving patients before scanning: fixed French text is bound to the explanation view,
 * and a button command opens the QR code scanner. The screen holds no state.
 */
using System.Windows.Input;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Explains receiving patients by their QR code before the scanner opens.
    /// </summary>
    public class ReceivePatientIllustrationViewModel : ViewModel
    {
        public override string ScreenTitle
        {
            get
            {
                return "Recevoir des patients";
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwExplanation")]
        public string Explanation
        {
            get
            {
                return "Votre collègue choisit les patients à partager, puis affiche leur QR code. Scannez-le : ces patients vous sont partagés, vous choisissez ceux à ajouter.";
            }
        }

        [CommandBinding(UIComponentName = "btGo")]
        public ICommand GoCommand
        {
            get
            {
                // A new command is built on each read of the property, and all it does is start
                // the scanner view.
                return BuildCommand(() => Factory.Navigator.StartView(eViewKind.QrCodeScanner));
            }
        }
    }
}
