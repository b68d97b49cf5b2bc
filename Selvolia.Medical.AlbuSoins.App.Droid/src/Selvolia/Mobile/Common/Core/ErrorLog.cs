using System;
using SQLite;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// An error the app met, kept in the local database for the logs screen.
    /// </summary>
    public class ErrorLog
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public DateTime ErrorDt { get; set; }
        public string ErrorMsg { get; set; }
        public string StackTrace { get; set; }
        public string Device { get; set; }
        public Guid? PatientId { get; set; }
    }
}
