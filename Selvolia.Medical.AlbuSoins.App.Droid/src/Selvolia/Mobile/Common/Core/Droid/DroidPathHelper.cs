namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Tells whether an image path goes through the image loader, and gives it as the loader's uri.
    /// </summary>
    public static class DroidPathHelper
    {
        /// <summary>
        /// A file path or an url goes through the image loader; anything else is a drawable's name.
        /// </summary>
        public static bool RequiresUIL(string _path)
        {
            return !string.IsNullOrEmpty(_path) && _path.Contains("/");
        }

        public static string GetImageUri(string _path)
        {
            return _path.Contains("://") ? _path : "file://" + _path;
        }
    }
}
