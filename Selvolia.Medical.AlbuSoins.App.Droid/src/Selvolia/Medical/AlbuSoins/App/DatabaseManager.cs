using System.IO;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using SQLite;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The app's local database, a file in the app's data folder, shared by every thread.
    /// </summary>
    public partial class DatabaseManager : SQLiteConnection
    {
        public static string FilePath
        {
            get
            {
                return Path.Combine(AppStorage.DataFolder, "app.db3");
            }
        }

        public DatabaseManager() : base(FilePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex)
        {
            CreateTable<ErrorLog>();
            CreateTable<Patient>();
            CreateTable<Cabinet>();
            CreateTable<Evenement>();
            CreateTypeTables();
            CreateTable<Auteur>();
            CreateTable<Traitement>();
            CreateTable<Sequence>();
            CreateTable<SuiviPlaie>();
            // The read-only example patient; marked Synced so it is never sent to the server.
            if (Find<Patient>(GlobalConsts.PatientSampleId) == null)
            {
                Insert(new Patient { PatientId = GlobalConsts.PatientSampleId, Nom = "Exemple", Prenom = "Patient", SyncStatus = eSyncStatus.Synced });
            }
        }

        /// <summary>Updates a changed row; one the server has is to be sent again, one it never had (None) still is whole.</summary>
        public int UpdateChanged(IEntitySync _item)
        {
            if (_item.SyncStatus == eSyncStatus.Synced)
            {
                _item.SyncStatus = eSyncStatus.PushNeeded;
            }
            return Update(_item);
        }
    }
}
