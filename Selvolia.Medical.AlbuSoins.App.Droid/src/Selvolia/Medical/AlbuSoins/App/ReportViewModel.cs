/*
 * Built from the export selection screen. Export reads the patient and makes a header item holding
 * the name, age, city and export time, then one item per chosen entry. It writes these items as an
 * HTML page to a timestamped file in the app's data folder, records the export date for that
 * patient, and fills the bound list with the same items. ToHtml depends on the header being the
 * first item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using I18NPortable;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The export made: the patient's header and the chosen entries, written as an HTML file in the
    /// app's data folder and shown.
    /// </summary>
    public class ReportViewModel : ViewModel
    {
        public ReportViewModel()
        {
            AddInitiator<ExportTimelineSelectionViewModel>(vm => Export(vm.PatientId, vm.SelectedItems));
        }

        public override string ScreenTitle
        {
            get
            {
                return "exportTimeline".Translate();
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwReportFile")]
        public string FilePath { get; private set; }

        [ListBinding(UIComponentName = "rvReport")]
        public AppReactiveList<ReportItem> Items { get; private set; }

        private void Export(Guid _patientId, List<TimelineItem> _entries)
        {
            Patient patient = Factory.DatabaseManager.Find<Patient>(_patientId);
            DateTime now = DateTime.Now;
            var items = new List<ReportItem>
            {
                new ReportItem(patient.GetFullName(), Lines(patient.GetAge(), patient.Ville, "Exporté le " + now.ToString("dd/MM/yyyy à HH:mm", CultureInfo.InvariantCulture)))
            };
            items.AddRange(_entries.Select(e => new ReportItem(e.EventName, Lines(e.DateCreation.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + e.EventTimeAuthor, e.Note, e.Description))));
            // Putting the time down to the second in the name keeps successive exports of the same
            // patient in separate files.
            FilePath = Path.Combine(AppStorage.DataFolder, $"Export {patient.GetFullName()} {now:yyyy-MM-dd HHmmss}.html");
            File.WriteAllText(FilePath, ToHtml(items));
            SettingsHelper.SetLastExportDate(_patientId, now);
            Items = Factory.Binder.BuildReactiveList(items, null);
        }

        private static string Lines(params string[] _lines)
        {
            // Blank and null parts are dropped rather than left as empty lines. A call where every
            // part is blank gives an empty string.
            return string.Join("\n", _lines.Where(l => !string.IsNullOrWhiteSpace(l)));
        }

        /// <summary>
        /// The first item is the header, the others the entries.
        /// </summary>
        private static string ToHtml(List<ReportItem> _items)
        {
            // Encodes first and only then swaps newlines for <br />, so the tags added here stay
            // markup while any markup inside patient text shows as plain text.
            Func<string, string> html = s => WebUtility.HtmlEncode(s).Replace("\n", "<br />");
            var page = new StringBuilder($"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\" /><title>{html(_items[0].Title)}</title></head>\n<body>\n");
            page.Append($"<h1>{html(_items[0].Title)}</h1>\n<p>{html(_items[0].Text)}</p>\n<ul>\n");
            foreach (ReportItem item in _items.Skip(1))
            {
                page.Append($"<li><b>{html(item.Title)}</b><br />{html(item.Text)}</li>\n");
            }
            return page.Append("</ul>\n</body></html>\n").ToString();
        }
    }
}
