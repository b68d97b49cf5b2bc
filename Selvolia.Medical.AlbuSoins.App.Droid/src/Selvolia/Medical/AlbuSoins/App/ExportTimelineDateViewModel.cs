/*
 * Lets the user choose the period of a patient's export and checks that it holds entries before
 * going on. An initiator loads the patient from either screen that opens this one. The preset
 * commands pass a start and the current time to ExportPeriod. The custom choice shows two fields,
 * each opening the date-time picker, with pickingStart recording which bound is being picked so
 * OnResult stores the returned value in the right one. OnPeriodPicked checks both bounds before
 * calling ExportPeriod, which stores PeriodStart and PeriodEnd and starts the selection screen.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using I18NPortable;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The period of a patient's export: since the start, since the last export, the last week,
    /// month or year, or two dates picked; then the entries to export are chosen.
    /// </summary>
    public class ExportTimelineDateViewModel : ViewModel
    {
        /// <summary>
        /// Formatted with the invariant culture, so the day, month and year stay slash-separated
        /// and the hour stays 24-hour whatever the phone's locale.
        /// </summary>
        private const string DatePattern = "dd/MM/yyyy HH:mm";
        private Patient patient;
        private bool showCustomDates, pickingStart;
        /// <summary>
        /// Null until picked. They are kept apart from PeriodStart and PeriodEnd, which only change
        /// once a period with entries is accepted.
        /// </summary>
        private DateTime? customStart, customEnd;
        private string periodStartText, periodEndText;
        private ICommand sinceStartCommand, sinceExportCommand, weekCommand, monthCommand, yearCommand, customCommand, periodStartCommandClick, periodEndCommandClick;

        public ExportTimelineDateViewModel()
        {
            // Both initiators only carry a PatientId, and the patient is read fresh from the
            // database.
            AddInitiator<TimelineViewModel>(vm => Patient = Factory.DatabaseManager.Find<Patient>(vm.PatientId));
            AddInitiator<ExportTimelineInfoViewModel>(vm => Patient = Factory.DatabaseManager.Find<Patient>(vm.PatientId));
        }

        public override string ScreenTitle
        {
            get
            {
                return "exportTimeline".Translate();
            }
        }

        public Patient Patient
        {
            get
            {
                return patient;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref patient, value);
            }
        }

        public DateTime PeriodStart { get; private set; }

        public DateTime PeriodEnd { get; private set; }

        /// <summary>
        /// The date the picker opens on: the bound being picked, else now.
        /// </summary>
        public DateTime PickerDateTime
        {
            get
            {
                // For example, picking the end bound before it was ever set opens the picker on
                // the current time.
                return (pickingStart ? customStart : customEnd) ?? DateTime.Now;
            }
        }

        [CommandBinding(UIComponentName = "flDateStart")]
        public ICommand SinceStartCommand
        {
            get
            {
                // Each command is built once and kept in its field, so later reads return the same
                // instance. DateTime.MinValue as the start takes in every entry up to now.
                return sinceStartCommand ?? (sinceStartCommand = BuildCommand(() => ExportPeriod(DateTime.MinValue, DateTime.Now)));
            }
        }

        /// <summary>
        /// Since the start when the patient was never exported.
        /// </summary>
        [CommandBinding(UIComponentName = "flDateSinceExport")]
        public ICommand SinceExportCommand
        {
            get
            {
                // Uses the patient's last recorded export date, and falls back to
                // DateTime.MinValue, like SinceStartCommand, when there is none.
                return sinceExportCommand ?? (sinceExportCommand = BuildCommand(() => ExportPeriod(SettingsHelper.GetLastExportDate(Patient.PatientId) ?? DateTime.MinValue, DateTime.Now)));
            }
        }

        [CommandBinding(UIComponentName = "flDateWeek")]
        public ICommand WeekCommand
        {
            get
            {
                // The week, month and year presets count back from the current time. AddMonths and
                // AddYears clamp the day, so a month back from the 31st lands on the 30th when the
                // previous month has 30 days.
                return weekCommand ?? (weekCommand = BuildCommand(() => ExportPeriod(DateTime.Now.AddDays(-7), DateTime.Now)));
            }
        }

        [CommandBinding(UIComponentName = "flDateMonth")]
        public ICommand MonthCommand
        {
            get
            {
                return monthCommand ?? (monthCommand = BuildCommand(() => ExportPeriod(DateTime.Now.AddMonths(-1), DateTime.Now)));
            }
        }

        [CommandBinding(UIComponentName = "flDateYear")]
        public ICommand YearCommand
        {
            get
            {
                return yearCommand ?? (yearCommand = BuildCommand(() => ExportPeriod(DateTime.Now.AddYears(-1), DateTime.Now)));
            }
        }

        [CommandBinding(UIComponentName = "flDateCustom")]
        public ICommand CustomCommand
        {
            get
            {
                // Only reveals the two date fields; nothing is exported until OnPeriodPicked
                // accepts them.
                return customCommand ?? (customCommand = BuildCommand(() => ShowCustomDates = true));
            }
        }

        [OWPropertyBinding(UIComponentName = "llCustomDates", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowCustomDates
        {
            get
            {
                return showCustomDates;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref showCustomDates, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "etPeriodStart")]
        public string PeriodStartText
        {
            get
            {
                return periodStartText;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref periodStartText, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "etPeriodEnd")]
        public string PeriodEndText
        {
            get
            {
                return periodEndText;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref periodEndText, value);
            }
        }

        public ICommand PeriodStartCommandClick
        {
            get
            {
                return periodStartCommandClick ?? (periodStartCommandClick = BuildCommand(() => PickDate(true)));
            }
        }

        public ICommand PeriodEndCommandClick
        {
            get
            {
                return periodEndCommandClick ?? (periodEndCommandClick = BuildCommand(() => PickDate(false)));
            }
        }

        private void PickDate(bool _start)
        {
            // Recorded before navigating, because OnResult receives only the picker's view model
            // and relies on this flag to know which bound it answers.
            pickingStart = _start;
            Factory.Navigator.StartView(eViewKind.DateTimePicker);
        }

        public override void OnResult(object _vm)
        {
            base.OnResult(_vm);
            // Results from any other screen only get the base handling.
            if (_vm is DateTimePickerViewModel picker)
            {
                if (pickingStart)
                {
                    customStart = picker.CurrentDateTime;
                    PeriodStartText = picker.CurrentDateTime.ToString(DatePattern, CultureInfo.InvariantCulture);
                }
                else
                {
                    customEnd = picker.CurrentDateTime;
                    PeriodEndText = picker.CurrentDateTime.ToString(DatePattern, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// The custom dates are picked: both are needed, the start first.
        /// </summary>
        public void OnPeriodPicked()
        {
            // Both bounds are needed. A missing one shows an error and leaves the period
            // unchanged.
            if (customStart == null || customEnd == null)
            {
                Factory.UIHelper.ShowError("Choisissez le début et la fin de la période.");
                return;
            }
            // Equal bounds pass this check. ExportPeriod's inclusive comparison then keeps only
            // entries created at that exact minute value.
            if (customStart > customEnd)
            {
                Factory.UIHelper.ShowError("Le début de la période doit précéder sa fin.");
                return;
            }
            ExportPeriod(customStart.Value, customEnd.Value);
        }

        private void ExportPeriod(DateTime _start, DateTime _end)
        {
            // Both bounds are inclusive. When no event of the patient falls between them, an info
            // dialog is shown and the selection screen is not opened.
            if (Factory.DatabaseManager.GetEvenements(Patient.PatientId, e => e.DateCreation >= _start && e.DateCreation <= _end).Count == 0)
            {
                ASUiHelper.ShowInfoDialog("Il n'y a aucun élément à exporter sur cette période.");
                return;
            }
            // Stored only once entries exist, so these properties hold the accepted period when
            // the selection screen is started.
            PeriodStart = _start;
            PeriodEnd = _end;
            Factory.Navigator.StartView(eViewKind.ExportTimelineSelection);
        }
    }
}
