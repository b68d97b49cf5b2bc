/*
 * Checks that entities round-trip through sqlite-net. A Treatment and an FseDreLot are written to
 * a new database file in the temp folder, read back and compared, and the created tables are
 * inspected so that ignored properties have no column. A unique file name per run keeps runs
 * apart, and the finally block deletes the file even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using Selvolia.Medical;
using Selvolia.Medical.Objects;
using SQLite;
using Xunit;

namespace Selvolia.Tests.Objects
{
    /// <summary>Entities stored and read with sqlite-net in a temp file.</summary>
    public class StorageTests
    {
        static string[] Columns<T>(SQLiteConnection _db)
        {
            // Reads, through GetTableInfo, the column names of the table that sqlite-net maps T
            // to.
            return _db.GetTableInfo(_db.GetMapping<T>().TableName).Select(c => c.Name).ToArray();
        }

        [Fact]
        public void Entities_marked_with_either_sqlite_namespace_are_stored_and_read_back()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            try
            {
                // The using block disposes the connection before the finally block deletes the
                // file.
                using (var db = new SQLiteConnection(path))
                {
                    // Treatment uses sqlite-net's own SQLite.Table/Ignore; FseDreLot the Selvolia.SQLite alias.
                    db.CreateTable<Treatment>();
                    db.CreateTable<FseDreLot>();
                    var treatment = new Treatment { Id = Guid.NewGuid(), CareComment = "pansement", CareBeginDate = new DateTime(2024, 3, 1), CareEndDate = new DateTime(2024, 3, 10) };
                    var lot = new FseDreLot { Id = Guid.NewGuid(), Number = "000123", Status = eLotState.Sent, FseCount = 4 };
                    db.Insert(treatment);
                    db.Insert(lot);

                    Treatment readTreatment = db.Table<Treatment>().Single();
                    FseDreLot readLot = db.Table<FseDreLot>().Single();
                    // IsSame with false leaves identity and stamps out of the comparison, so the
                    // Id is checked on its own on the next line.
                    Assert.True(readTreatment.IsSame(treatment, false));
                    Assert.Equal(treatment.Id, readTreatment.Id);
                    Assert.Equal(new object[] { lot.Id, "000123", eLotState.Sent, 4 }, new object[] { readLot.Id, readLot.Number, readLot.Status, readLot.FseCount });

                    Assert.Contains("CareEndDate", Columns<Treatment>(db));
                    // The Id round-trips but has no column called Id, while a type-named
                    // FseDreLotId column exists; navigation and stamp properties get no column.
                    Assert.Contains("FseDreLotId", Columns<FseDreLot>(db));
                    foreach (string ignored in new[] { "Id", "TimeStampDatas", "UserStamp", "TimeStamp", "Prescription", "Zone" })
                        Assert.DoesNotContain(ignored, Columns<Treatment>(db));
                    foreach (string ignored in new[] { "Id", "TimeStampDatas", "PreviousFseDreLot", "LotFile", "SignatoryHp" })
                        Assert.DoesNotContain(ignored, Columns<FseDreLot>(db));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
