// Stands in for Fabric Crashlytics' Xamarin binding (Com.Crashlytics.Android); no crash report leaves the device here.
namespace Com.Crashlytics.Android
{
    /// <summary>Crashlytics' entry point: here it only keeps the user id that the home screen sets for crash reports.</summary>
    public static class Crashlytics
    {
        /// <summary>The user id crash reports are tagged with.</summary>
        public static string UserIdentifier { get; private set; }

        public static void SetUserIdentifier(string _identifier)
        {
            UserIdentifier = _identifier;
        }
    }
}
