/*
 * Tests the date and time rules of scheduling. These cover how a Treatment words its rhythm of
 * care, how UpdateCareDates moves begin and end dates for a new or renewed period, which planning
 * slot an appointment falls in, when an absence covers a time, and how agenda step values convert
 * to minutes. French texts are checked under fr-FR through InCulture. The helpers build fresh
 * objects on each call, so the only shared fixture is the Slots parameter, which is only read.
 */
using System;
using Selvolia.Medical;
using Selvolia.Medical.Objects;
using Xunit;

namespace Selvolia.Tests.Objects
{
    /// <summary>Treatment rhythm and care dates, planning slots, absences and agenda slots.</summary>
    public class ScheduleTests
    {
        /// <summary>
        /// The runtime type of each passing value decides which field of its interval it fills: a
        /// DayOfWeek sets the day, a DateTime sets the date and a short sets the interval length.
        /// Any other value, such as the int 0, leaves all three at their defaults but still adds an
        /// interval.
        /// </summary>
        static Treatment NewTreatment(eCareIntervalType _type, params object[] _passings)
        {
            // A Prescription is attached so that tests can set IsolatedCare on it.
            var treatment = new Treatment { CareDurationType = eCareDurationType.Days, Prescription = new Prescription() };
            foreach (object passing in _passings)
                treatment.TreatmentIntervals.Add(new TreatmentInterval
                {
                    IntervalType = _type,
                    PassingDayOfWeek = passing is DayOfWeek day ? day : default(DayOfWeek),
                    PassingDate = passing is DateTime date ? date : default(DateTime),
                    IntervalInDays = passing is short days ? days : (short)0
                });
            return treatment;
        }

        static Treatment Dated(eCareDurationType _type, short _duration, DateTime _begin, DateTime? _end)
        {
            return new Treatment { CareDurationType = _type, CareDuration = _duration, CareBeginDate = _begin, CareEndDate = _end, Prescription = new Prescription() };
        }

        static string Span(Treatment _treatment)
        {
            // Formats the span as begin-end in dd.MM; a null end leaves nothing after the dash.
            return _treatment.CareBeginDate.ToString("dd.MM") + "-" + _treatment.CareEndDate?.ToString("dd.MM");
        }

        /// <summary>
        /// Morning starts at 7:00, afternoon at 12:00 and evening at 18:00; times before 7:00 fall
        /// in no slot.
        /// </summary>
        static readonly PlanningSlotParameter Slots = new PlanningSlotParameter { MorningStart = TimeSpan.FromHours(7), AfternoonStart = TimeSpan.FromHours(12), EveningStart = TimeSpan.FromHours(18) };

        static Absence Morning()
        {
            return new Absence { StartDateTime = new DateTime(2024, 3, 4, 9, 0, 0), EndDateTime = new DateTime(2024, 3, 4, 12, 0, 0) };
        }

        static Rdv At(int _hour, eRdvCareLocationType? _location)
        {
            return new Rdv { RdvDateTime = new DateTime(2024, 3, 4, _hour, 0, 0), CareLocation = _location };
        }

        [Fact]
        public void A_treatment_describes_its_rhythm_and_moves_its_care_dates()
        {
            // The days are given out of order to check that the description sorts them from Monday
            // on, using full plural names or short abbreviations.
            Treatment weekly = NewTreatment(eCareIntervalType.WeekDays, DayOfWeek.Sunday, DayOfWeek.Wednesday, DayOfWeek.Monday);
            Assert.Equal("Tous les lundis, mercredis, dimanches", InCulture.Run(() => weekly.GetRythmDescription()));
            Assert.Equal("lun., mer., dim.", InCulture.Run(() => weekly.GetRythmDescription(true)));

            Treatment treatment = Dated(eCareDurationType.Weeks, 2, new DateTime(2024, 3, 1), new DateTime(2024, 3, 14));
            // A normal update of a two-week course starting on 1 March keeps 1 to 14 March, which
            // is 14 days counting the start day.
            treatment.UpdateCareDates(false);
            Assert.Equal("01.03-14.03", Span(treatment));
        }

        [Fact]
        public void Daily_and_interval_rhythms_are_worded_and_no_rhythm_gives_null()
        {
            Assert.Equal("Tous les jours", NewTreatment(eCareIntervalType.AllDays, 0).GetRythmDescription());
            Assert.Equal("Tous les 3 jours", NewTreatment(eCareIntervalType.IntervalInDays, (short)3).GetRythmDescription());
            // An interval type of None, or a treatment with no intervals, gives no description.
            Assert.Null(NewTreatment(eCareIntervalType.None, 0).GetRythmDescription());
            Assert.Null(NewTreatment(eCareIntervalType.AllDays).GetRythmDescription());
        }

        [Fact]
        public void Calendar_dates_list_four_dates_and_show_the_year_when_it_changes()
        {
            // The dates are given unsorted. The short form lists the first four in order, shows
            // the year only where it changes (02/01/25), and ends with an ellipsis for the fifth;
            // the long form shows the year on every date.
            Treatment dated = NewTreatment(eCareIntervalType.CalendarDates, new DateTime(2025, 1, 3), new DateTime(2024, 12, 30), new DateTime(2025, 1, 2), new DateTime(2024, 12, 31), new DateTime(2025, 1, 4));
            Assert.Equal("30/12, 31/12, 02/01/25, 03/01, …", InCulture.Run(() => dated.GetRythmDescription(true)));
            Assert.Equal("Aux dates suivantes : 30/12/24, 31/12/24, 02/01/25, 03/01/25, …", InCulture.Run(() => dated.GetRythmDescription()));

            dated.CareDurationType = eCareDurationType.Rdvs;
            dated.CareDuration = 6;
            // When counting by sessions, five dates against a duration of six read 5/6 séances.
            Assert.Equal("5/6 séances", dated.GetRythmDescription());
        }

        [Fact]
        public void Renewal_starts_on_the_old_end_day_and_adds_one_more_period()
        {
            Treatment days = Dated(eCareDurationType.Days, 10, new DateTime(2024, 3, 1), new DateTime(2024, 3, 10));
            days.UpdateCareDates(true);
            Assert.Equal("10.03-26.03", Span(days));

            // With an Unspecified duration, the renewed span runs from 10 to 20 March, and a
            // normal update afterwards leaves those dates unchanged.
            Treatment unspecified = Dated(eCareDurationType.Unspecified, 0, new DateTime(2024, 3, 1), new DateTime(2024, 3, 10));
            unspecified.UpdateCareDates(true);
            Assert.Equal("10.03-20.03", Span(unspecified));
            unspecified.UpdateCareDates(false);
            Assert.Equal("10.03-20.03", Span(unspecified));

            // The expected 28 February matches one month added to 31 January, which gives 29
            // February in this leap year, minus one day.
            Treatment months = Dated(eCareDurationType.Months, 1, new DateTime(2024, 1, 31), new DateTime(2024, 2, 29));
            months.UpdateCareDates(false);
            Assert.Equal("31.01-28.02", Span(months));
        }

        [Fact]
        public void Acts_and_isolated_cares_move_by_their_own_rules_and_an_open_end_is_refused()
        {
            Treatment acts = Dated(eCareDurationType.Acts, 5, new DateTime(2024, 3, 1), new DateTime(2024, 3, 10));
            // A course counted in acts has no end after renewal, and a normal update with that
            // null end throws InvalidOperationException.
            acts.UpdateCareDates(true);
            Assert.Equal("10.03-", Span(acts));

            Treatment isolated = Dated(eCareDurationType.Days, 5, new DateTime(2024, 3, 1), new DateTime(2024, 3, 5));
            // Renewing an isolated care gives a one-day span, 2 March.
            isolated.Prescription.IsolatedCare = true;
            isolated.UpdateCareDates(true);
            Assert.Equal("02.03-02.03", Span(isolated));

            Assert.Throws<InvalidOperationException>(() => acts.UpdateCareDates(false));
        }

        [Fact]
        public void Appointments_fall_in_planning_slots_absences_and_agenda_steps()
        {
            // A home visit at 10:00 falls in the morning slot. An absence from 9:00 to 12:00
            // contains an appointment at 10:00 even when the appointment has no location.
            Assert.Equal(ePlanningType.Morning, At(10, eRdvCareLocationType.Home).DeterminePlanningType(Slots));
            Assert.True(Morning().Contains(At(10, null)));
            Assert.Equal(20, eAgendaTimeSlot.TwentyMinutes.ToMinutes());
        }

        [Fact]
        public void Slot_starts_are_inclusive_and_the_cabinet_is_a_permanency_when_asked()
        {
            // Slot starts are inclusive, so 12:00 and 18:00 open the afternoon and the evening. A
            // cabinet visit counts as Permanency unless false is passed, and the third argument
            // supplies a location when the appointment has none.
            Assert.Equal(ePlanningType.Afternoon, At(12, eRdvCareLocationType.Home).DeterminePlanningType(Slots));
            Assert.Equal(ePlanningType.Evening, At(18, eRdvCareLocationType.Home).DeterminePlanningType(Slots));
            Assert.Equal(ePlanningType.Permanency, At(10, eRdvCareLocationType.Cabinet).DeterminePlanningType(Slots));
            Assert.Equal(ePlanningType.Morning, At(10, eRdvCareLocationType.Cabinet).DeterminePlanningType(Slots, false));
            Assert.Equal(ePlanningType.Permanency, At(10, null).DeterminePlanningType(Slots, true, eRdvCareLocationType.Cabinet));
        }

        [Fact]
        public void An_appointment_without_location_or_before_the_morning_has_no_slot()
        {
            // With no location on the appointment and none supplied, a plain Exception naming
            // CareLocation is thrown; a time before the morning start throws
            // InvalidOperationException.
            Exception noLocation = Assert.Throws<Exception>(() => At(10, null).DeterminePlanningType(Slots));
            Assert.Contains("CareLocation", noLocation.Message);
            Assert.Throws<InvalidOperationException>(() => At(6, eRdvCareLocationType.Home).DeterminePlanningType(Slots));
        }

        [Fact]
        public void An_absence_includes_its_start_excludes_its_end_and_may_stay_open()
        {
            Absence absence = Morning();
            // The interval is half-open, with the start included and the end excluded; with a null
            // end it has no upper limit.
            Assert.True(absence.Contains(absence.StartDateTime));
            Assert.False(absence.Contains(absence.EndDateTime.Value));
            Assert.False(absence.Contains(absence.StartDateTime.AddMinutes(-1)));
            absence.EndDateTime = null;
            Assert.True(absence.Contains(new DateTime(2030, 1, 1)));
        }

        [Fact]
        public void An_unknown_agenda_slot_throws()
        {
            // An undefined value such as 99 throws InvalidEnumException rather than returning some
            // number of minutes.
            Assert.Throws<InvalidEnumException<eAgendaTimeSlot>>(() => ((eAgendaTimeSlot)99).ToMinutes());
        }
    }
}
