/*
 * Writes errors as ErrorLog rows through the database manager it is given. The exception overload
 * stores the message as the short text and the exception's full ToString (type, message and stack
 * trace) as the details. Every row also gets the local time, the machine name with the OS version,
 * and an optional patient id.
 */
using System;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Keeps the app's errors in the database (ErrorLog), for the logs screen.
    /// </summary>
    public class LogManager
    {
        private readonly DatabaseManager database;

        public LogManager(DatabaseManager _database)
        {
            database = _database;
        }

        public void AddError(Exception _ex, Guid? patientId = null)
        {
            AddError(_ex.Message, _ex.ToString(), patientId);
        }

        public void AddError(string _msg, string _details = null, Guid? patientId = null)
        {
            database.Insert(new ErrorLog
            {
                ErrorDt = DateTime.Now,
                ErrorMsg = _msg,
                StackTrace = _details,
                Device = $"{Environment.MachineName} ({Environment.OSVersion})",
                PatientId = patientId
            });
        }
    }
}
