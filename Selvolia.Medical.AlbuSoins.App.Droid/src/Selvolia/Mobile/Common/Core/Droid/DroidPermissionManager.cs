using System.Linq;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Asks the user for the permissions the app needs.
    /// </summary>
    public static class DroidPermissionManager
    {
        public const int RequestCode = 100;

        /// <summary>
        /// The dangerous permissions the app's manifest declares.
        /// </summary>
        private static readonly string[] mandatoryPermissions = { Manifest.Permission.Camera, Manifest.Permission.RecordAudio, Manifest.Permission.AccessFineLocation, Manifest.Permission.WriteExternalStorage };

        /// <summary>
        /// Asks, from the screen in front, the mandatory permissions not granted yet.
        /// </summary>
        public static void AskAppMandatoryPermission<TFactory, TViewKind, TDb, TLog, TKey>(Factory<TFactory, TViewKind, TDb, TLog, TKey> _factory)
            where TFactory : Factory<TFactory, TViewKind, TDb, TLog, TKey>
        {
            Activity activity = _factory.Navigator.GetCurrentView<Activity>();
            if (activity == null)
            {
                return;
            }
            string[] missing = mandatoryPermissions.Where(p => ContextCompat.CheckSelfPermission(activity, p) != Permission.Granted).ToArray();
            if (missing.Length > 0)
            {
                ActivityCompat.RequestPermissions(activity, missing, RequestCode);
            }
        }
    }
}
