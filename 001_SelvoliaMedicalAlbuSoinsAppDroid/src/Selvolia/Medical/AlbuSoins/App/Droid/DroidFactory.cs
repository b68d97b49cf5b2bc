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
        private DroidFactory(eSoftwareMark _softwareMark, eSubSoftwareMark _subSoftwareMark) : base(_softwareMark, _subSoftwareMark)
        {
            var navigator = new DroidNavigator<eViewKind>();
            navigator.Register(eViewKind.Login, typeof(LoginActivityBase));
            navigator.Register(eViewKind.InscrClientType, typeof(InscrClientTypeActivity));
            navigator.Register(eViewKind.Home, typeof(HomeActivity));
            navigator.Register(eViewKind.TextDisplay, typeof(TextDisplayActivity));
            Binder = new DroidBinder();
            Navigator = navigator;
            UIHelper = new DroidUIHelper(() => navigator.GetCurrentView<Activity>());
            DeviceManager = new ASDeviceManager();
            InAppManager = new DroidInAppPurchaseManager();
        }

        /// <summary>
        /// Makes a new factory the app's one; the previous one's database connection is closed.
        /// </summary>
        public static void CreateSingleton(eSoftwareMark _softwareMark, eSubSoftwareMark _subSoftwareMark)
        {
            Singleton?.DatabaseManager.Dispose();
            Singleton = new DroidFactory(_softwareMark, _subSoftwareMark);
        }
    }
}
