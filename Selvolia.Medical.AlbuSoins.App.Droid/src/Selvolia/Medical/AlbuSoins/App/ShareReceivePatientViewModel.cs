using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// How to receive patients: scan a colleague's QR code, or pick among those already shared with the user.
    /// </summary>
    public class ShareReceivePatientViewModel : ViewModel
    {
        public ShareReceivePatientViewModel()
        {
            Ways = Factory.Binder.BuildReactiveList(new[]
            {
                new ReceiveWayItem(eViewKind.ReceivePatientIllustration, "Scanner le QR code d'un collègue"),
                new ReceiveWayItem(eViewKind.ImportSharePatient, "Patients partagés avec moi")
            }, i => Factory.Navigator.StartView(i.ViewKind));
        }

        public override string ScreenTitle
        {
            get
            {
                return "Recevoir des patients";
            }
        }

        [ListBinding(UIComponentName = "rvDataSource")]
        public AppReactiveList<ReceiveWayItem> Ways { get; }
    }

    /// <summary>
    /// A way to receive patients: its text and the screen it opens.
    /// </summary>
    public class ReceiveWayItem
    {
        public ReceiveWayItem(eViewKind _viewKind, string _text)
        {
            ViewKind = _viewKind;
            Text = _text;
        }

        public eViewKind ViewKind { get; }
        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
