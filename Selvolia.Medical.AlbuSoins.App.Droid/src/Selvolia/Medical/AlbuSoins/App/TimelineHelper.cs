/*
 * Turns a patient's timeline entries into the rows the timeline shows. ConvertEvents walks entries
 * already ordered by date and adds a day header whenever the calendar day changes.
 * ConvertEventInternal picks each row's subtype, icon and detail screen from the entry type, then
 * fills the fields every row shares. TimelineItemComparer sorts rows in the order they are shown:
 * the pin header first, then days newest first, each header before its entries, and entries newest
 * first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Makes the timeline's rows from a patient's entries: a header for each day, then its entries.
    /// </summary>
    public static class TimelineHelper
    {
        /// <summary>
        /// Fixed French culture, so day names, month names and the "HH:mm" time don't follow the
        /// device's language.
        /// </summary>
        private static readonly CultureInfo French = CultureInfo.GetCultureInfo("fr-FR");

        /// <summary>
        /// The rows of the patient's entries, the latest first.
        /// </summary>
        public static List<TimelineItem> BuildItems(Guid _patientId, Dictionary<Guid, Constante> _constantes, Dictionary<Guid, Auteur> _auteurs,
            Dictionary<Guid, Traitement> _traitements, Action<MemoTimelineItem> _onMemoEnded)
        {
            // The predicate accepts every entry. Row order follows the order GetEvenements
            // returns. All three flags are off: nothing is selected, highlighted or in sequence
            // mode.
            return ConvertEvents(Factory.Singleton.DatabaseManager.GetEvenements(_patientId, e => true), _constantes, _auteurs, _traitements, _onMemoEnded, false, false, false);
        }

        /// <summary>
        /// The rows of entries given the latest first, each day's header before its entries.
        /// </summary>
        public static List<TimelineItem> ConvertEvents(IEnumerable<Evenement> _events, Dictionary<Guid, Constante> _constantes, Dictionary<Guid, Auteur> _auteurs,
            Dictionary<Guid, Traitement> _traitements, Action<MemoTimelineItem> _onMemoEnded, bool _selected, bool _highlightBackground, bool _modeSequence)
        {
            var items = new List<TimelineItem>();
            SectionTimelineItem section = null;
            foreach (Evenement evenement in _events)
            {
                // Only the previous header is checked, so each day's entries must be next to each
                // other. For days 3, 2, 3 the result has three headers, two of them for day 3.
                if (section == null || section.DateCreation != evenement.DateCreation.Date)
                {
                    // The header's DateCreation is midnight of that day, which the comparer uses
                    // to group it with its entries.
                    section = new SectionTimelineItem(evenement.DateCreation.Date, GetSectionTitle(evenement.DateCreation.Date));
                    items.Add(section);
                }
                items.Add(ConvertEventInternal(evenement, _constantes, _auteurs, _traitements, _onMemoEnded, section.SectionTitle,
                    evenement.DateCreation.ToString("HH:mm", French), _selected, _highlightBackground, _modeSequence));
            }
            return items;
        }

        /// <summary>
        /// The row of one entry, in the section titled _sectionTitle, dated with _time.
        /// </summary>
        public static TimelineItem ConvertEventInternal(Evenement _event, Dictionary<Guid, Constante> _constantes, Dictionary<Guid, Auteur> _auteurs,
            Dictionary<Guid, Traitement> _traitements, Action<MemoTimelineItem> _onMemoEnded, string _sectionTitle, string _time,
            bool _selected, bool _highlightBackground, bool _modeSequence)
        {
            TimelineItem item;
            switch (_event.Type)
            {
                case eEvenementType.Photo:
                    item = new TimelineItem { EventName = "Photo", PhotoPath = _event.Fichier, Description = _event.Description, LeftIconPath = "ic_timeline_photo", DetailView = eViewKind.DisplayPicture };
                    break;
                case eEvenementType.Memo:
                    item = new MemoTimelineItem(_event.Fichier, _onMemoEnded) { EventName = "Mémo vocal", Description = _event.Description, LeftIconPath = "ic_timeline_memo" };
                    break;
                case eEvenementType.Constante:
                    // A Constante entry needs ConstanteId set and present in _constantes.
                    // Otherwise .Value or the indexer throws.
                    Constante constante = _constantes[_event.ConstanteId.Value];
                    // Trim drops the trailing space when there is no unit: "72" with an empty
                    // Unite gives "72", not "72 ".
                    item = new ConstanteTimelineItem { EventName = constante.Nom, Note = $"{_event.Valeur} {constante.Unite}".Trim(), LeftIconPath = constante.Icone, DetailView = eViewKind.ConstanteChart };
                    break;
                case eEvenementType.Soin:
                    item = new TimelineItem { EventName = _event.Texte, LeftIconPath = "ic_timeline_soin" };
                    break;
                case eEvenementType.Traitement:
                    // Same requirement as for a Constante: TraitementId must be set and present in
                    // _traitements.
                    Traitement traitement = _traitements[_event.TraitementId.Value];
                    item = new TraitementTimelineItem { EventName = traitement.Nom, Note = traitement.Dosage, IsArchived = traitement.Archive, Description = traitement.Archive ? "Traitement arrêté" : null, LeftIconPath = "ic_timeline_traitement", DetailView = eViewKind.SeeTreatment };
                    break;
                case eEvenementType.SuiviPlaies:
                    item = new TimelineItem { EventName = "Suivi de plaie", Note = _event.Texte, LeftIconPath = "ic_timeline_suivi_plaies", DetailView = eViewKind.AddSuiviPlaies };
                    break;
                default:
                    item = new TimelineItem { EventName = "Note", Note = _event.Texte, LeftIconPath = "ic_timeline_note" };
                    break;
            }
            item.EventId = _event.EvenementId;
            item.AuteurId = _event.AuteurId;
            item.DateCreation = _event.DateCreation;
            item.IsPinned = _event.Epingle;
            item.IsEdited = _event.DateModifiee;
            item.SectionTitle = _sectionTitle;
            // Gives "14:05 - " followed by the author's name, or just "14:05" when the author is
            // not in _auteurs.
            item.EventTimeAuthor = _auteurs.TryGetValue(_event.AuteurId, out Auteur auteur) ? $"{_time} - {auteur.FullName}" : _time;
            item.Selected = _selected;
            item.HighlightBackground = _highlightBackground;
            item.IsInSequenceMode = item.DisableSwipe = _modeSequence;
            // A stopped treatment is disabled only in sequence mode, where DisabledCellAlpha then
            // gives 0.4.
            item.DisabledForSequence = _modeSequence && item is TraitementTimelineItem traitementItem && traitementItem.IsArchived;
            return item;
        }

        /// <summary>
        /// "Aujourd'hui", "Hier", else the day in full ("Lundi 3 mars 2025").
        /// </summary>
        private static string GetSectionTitle(DateTime _day)
        {
            // This is an exact comparison, so _day must have no time part, as the day values
            // ConvertEvents passes have.
            if (_day == DateTime.Today)
            {
                return "Aujourd'hui";
            }
            string title = _day == DateTime.Today.AddDays(-1) ? "Hier" : _day.ToString("dddd d MMMM yyyy", French);
            // French culture writes day names in lowercase, so the first letter is raised here.
            // The title is never empty.
            return char.ToUpper(title[0]) + title.Substring(1);
        }
    }

    /// <summary>
    /// The timeline's order: the pinned entry's header first, then the days the latest first, each
    /// day's header before its entries, the latest first.
    /// </summary>
    public class TimelineItemComparer : IComparer<TimelineItem>
    {
        public int Compare(TimelineItem _x, TimelineItem _y)
        {
            if (_x.IsPinSection || _y.IsPinSection)
            {
                // If only _x is the pin header, this is false.CompareTo(true) = -1, so _x comes
                // first. Two pin headers compare equal. This check comes before the date test,
                // whatever the header's DateCreation is.
                return _y.IsPinSection.CompareTo(_x.IsPinSection);
            }
            // The arguments are reversed, so later days sort first.
            int byDay = _y.DateCreation.Date.CompareTo(_x.DateCreation.Date);
            if (byDay != 0)
            {
                return byDay;
            }
            if (_x.IsSection != _y.IsSection)
            {
                // Without this, a header dated at midnight would sort after its day's entries
                // under the descending time order below.
                return _x.IsSection ? -1 : 1;
            }
            // Within a day, entries sort by descending time, so 14:05 comes before 09:30.
            return _y.DateCreation.CompareTo(_x.DateCreation);
        }
    }
}
