using System;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A row of the patient's treatments, to select for giving.
    /// </summary>
    public class TreatmentItem
    {
        public TreatmentItem(Traitement _traitement)
        {
            Traitement = _traitement;
            PlannedForToday = TreatmentDays.Has(_traitement.Jours, DateTime.Today.DayOfWeek);
        }

        public Traitement Traitement { get; }
        public string Title
        {
            get
            {
                return Traitement.Nom;
            }
        }

        /// <summary>
        /// The dosage and the times of day ("500 mg - Matin, Soir").
        /// </summary>
        public string Subtitle
        {
            get
            {
                return TreatmentDays.Join(" - ", Traitement.Dosage, TreatmentDays.FormatPeriods(Traitement));
            }
        }

        public bool PlannedForToday { get; }
        public bool Selected { get; set; }
    }

    /// <summary>
    /// A treatment's days (Traitement.Jours) and times of day, as shown.
    /// </summary>
    public static class TreatmentDays
    {
        public static readonly DayOfWeek[] Week = { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };

        private static readonly string[] names = { "Lundi", "Mardi", "Mercredi", "Jeudi", "Vendredi", "Samedi", "Dimanche" };

        public static int All
        {
            get
            {
                return Week.Sum(Flag);
            }
        }

        public static int Flag(DayOfWeek _day)
        {
            return 1 << (int)_day;
        }

        public static bool Has(int _days, DayOfWeek _day)
        {
            return (_days & Flag(_day)) != 0;
        }

        /// <summary>
        /// "Tous les jours", else the days in the week's order ("Lundi, Jeudi").
        /// </summary>
        public static string Format(int _days)
        {
            return _days == All ? "Tous les jours" : string.Join(", ", Week.Where(d => Has(_days, d)).Select(d => names[Array.IndexOf(Week, d)]));
        }

        public static string FormatPeriods(Traitement _traitement)
        {
            return Join(", ", _traitement.Matin ? "Matin" : null, _traitement.Midi ? "Midi" : null, _traitement.Soir ? "Soir" : null);
        }

        /// <summary>
        /// The texts filled, with the separator between them.
        /// </summary>
        public static string Join(string _separator, params string[] _texts)
        {
            return string.Join(_separator, _texts.Where(t => !string.IsNullOrWhiteSpace(t)));
        }
    }
}
