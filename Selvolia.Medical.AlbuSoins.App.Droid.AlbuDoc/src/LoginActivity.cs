/*
 * Declares a login screen that adds nothing to its base class and can be opened by VIEW intents
 * whose URI uses the albudoc scheme.
 */
using Android.App;
using Android.Content.PM;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Rotation, screen-size and keyboard changes do not recreate the activity.
    /// </summary>
    [Activity(Theme = "@style/LauncherTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
        DataScheme = "albudoc",
        DataHost = "",
        DataPathPrefix = "/",
        Categories = new[] { Android.Content.Intent.CategoryDefault })]
    public class LoginActivity : LoginActivityBase
    {
    }
}
