/*
 * Shows a date and a time as two editable texts in invariant culture and turns them back into
 * CurrentDateTime when validated. The fields start at now, and initiators registered for the
 * timeline, the export's period and the patient form replace them with a value from that screen.
 * Validate parses both texts together and shows an error while staying open on bad input;
 * otherwise it stores the result and closes the view.
 */
using System;
using System.Globalization;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Picks a date and a time, given back to the calling screen (OnResult) once validated.
    /// </summary>
    public class DateTimePickerViewModel : ViewModel
    {
        private const string DatePattern = "dd/MM/yyyy", TimePattern = "HH:mm";
        private string date, time;

        public DateTimePickerViewModel()
        {
            // Default value for when no initiator below replaces it.
            SetDateTime(DateTime.Now);
            // The timeline changes its selected entry's date.
            AddInitiator<TimelineViewModel>(vm => SetDateTime(Factory.DatabaseManager.Find<Evenement>(vm.SelectedEventId.Value).DateCreation));
            // The export's custom period: the bound being picked.
            AddInitiator<ExportTimelineDateViewModel>(vm => SetDateTime(vm.PickerDateTime));
            // The patient form's birth date, when it holds one.
            AddInitiator<PatientFormViewModel>(vm => SetDateTime(DateTime.TryParseExact(vm.Birthdate?.Trim(), DatePattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime birthdate) ? birthdate : DateTime.Now));
        }

        public override string ScreenTitle
        {
            get
            {
                return "Date et heure";
            }
        }

        public DateTime CurrentDateTime { get; private set; }

        [TWPropertyBinding(UIComponentName = "edtDate")]
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref date, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "edtTime")]
        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref time, value);
            }
        }

        private void SetDateTime(DateTime _dateTime)
        {
            // CurrentDateTime keeps seconds but the texts don't: 14:30:59 shows as "14:30", and a
            // later Validate stores 14:30:00.
            CurrentDateTime = _dateTime;
            Date = _dateTime.ToString(DatePattern, CultureInfo.InvariantCulture);
            Time = _dateTime.ToString(TimePattern, CultureInfo.InvariantCulture);
        }

        public void Validate()
        {
            // Both texts are trimmed and joined with one space, so a single exact pattern checks
            // them; an empty or malformed field fails the whole parse.
            if (!DateTime.TryParseExact($"{Date?.Trim()} {Time?.Trim()}", $"{DatePattern} {TimePattern}", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime picked))
            {
                Factory.UIHelper.ShowError("Saisissez la date (jj/mm/aaaa) et l'heure (hh:mm).");
                // Leaves CurrentDateTime as it was and the view open.
                return;
            }
            CurrentDateTime = picked;
            Factory.Navigator.CloseView(this);
        }
    }
}
