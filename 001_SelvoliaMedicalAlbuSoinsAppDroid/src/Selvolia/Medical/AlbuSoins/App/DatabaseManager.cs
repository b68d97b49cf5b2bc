using System.IO;
using Selvolia.Mobile.Common.Core;
using SQLite;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The app's local database, a file in the app's data folder, shared by every thread.
    /// </summary>
    public class DatabaseManager : SQLiteConnection
    {
        public static string FilePath => Path.Combine(AppStorage.DataFolder, "app.db3");

        public DatabaseManager() : base(FilePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex)
        {
            CreateTable<ErrorLog>();
        }
    }
}
