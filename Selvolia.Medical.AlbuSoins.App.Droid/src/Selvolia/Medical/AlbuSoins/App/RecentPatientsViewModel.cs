/*
 * Builds the recent tab's rows. Entries created inside the window are grouped per patient to find
 * each patient's latest entry time. The given patients that have one are sorted by that time,
 * newest first, and cut into a header row per calendar day followed by that day's patients.
 * SectionText names each day.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The patients with an entry in their timeline these last days, under a header per day, the
    /// latest first.
    /// </summary>
    public class RecentPatientsViewModel : PatientsFragmentViewModel
    {
        public const int RecentDays = 7;

        protected override string EmptyListText
        {
            get
            {
                return $"Aucun patient vu ces {RecentDays} derniers jours.";
            }
        }

        protected override List<PatientListItem> LoadItems(List<Patient> _patients)
        {
            // With RecentDays at 7, since is today's midnight minus 6 days, so the window is today
            // and the six days before it.
            DateTime since = DateTime.Today.AddDays(1 - RecentDays);
            // Entries are filtered in the query and grouped in memory. A patient with no entry in
            // the window has no key and is left out of the rows.
            Dictionary<Guid, DateTime> latest = Factory.DatabaseManager.Table<Evenement>().Where(e => e.DateCreation >= since).ToList()
                .GroupBy(e => e.PatientId).ToDictionary(g => g.Key, g => g.Max(e => e.DateCreation));
            var items = new List<PatientListItem>();
            foreach (var day in _patients.Where(p => latest.ContainsKey(p.PatientId)).OrderByDescending(p => latest[p.PatientId]).GroupBy(p => latest[p.PatientId].Date))
            {
                items.Add(new PatientListItem(SectionText(day.Key)));
                items.AddRange(day.Select(p => new PatientListItem(p, latest[p.PatientId])));
            }
            return items;
        }

        private static string SectionText(DateTime _day)
        {
            if (_day == DateTime.Today)
            {
                return "Aujourd'hui";
            }
            string text = _day == DateTime.Today.AddDays(-1) ? "Hier" : _day.ToString("dddd d MMMM", CultureInfo.GetCultureInfo("fr-FR"));
            // Capitalises the first letter, since fr-FR day names come out in lowercase.
            return char.ToUpper(text[0]) + text.Substring(1);
        }
    }
}
