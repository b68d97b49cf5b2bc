using Android.Content.PM;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Constants the Android screens share in their attributes.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>
        /// The configuration changes screens handle themselves rather than being recreated.
        /// </summary>
        public const ConfigChanges ActivityChangesConfiguration = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden;
    }
}
