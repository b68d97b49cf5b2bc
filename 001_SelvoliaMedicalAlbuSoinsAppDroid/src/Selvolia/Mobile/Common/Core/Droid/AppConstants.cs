using Android.Content.PM;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public static class AppConstants
    {
        /// <summary>
        /// The configuration changes screens handle themselves rather than being recreated.
        /// </summary>
        public const ConfigChanges ActivityChangesConfiguration = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden;
    }
}
