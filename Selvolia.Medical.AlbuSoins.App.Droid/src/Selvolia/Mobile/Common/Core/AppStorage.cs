using System;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Where the app keeps its files.
    /// </summary>
    public static class AppStorage
    {
        /// <summary>
        /// The app's data folder: HOME, which Xamarin.Android sets to the app's files folder (the
        /// device shell sets it to the device's folder). Personal is not used: on .NET for Linux it
        /// is HOME/Documents, or "" when that folder is missing.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            }
        }
    }
}
