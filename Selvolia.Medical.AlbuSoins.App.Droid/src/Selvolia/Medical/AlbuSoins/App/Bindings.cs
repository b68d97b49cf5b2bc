using ReactiveUI;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Which optional buttons the edition shows on each screen (all shown unless the edition's
    /// factory says otherwise).
    /// </summary>
    public class Bindings
    {
        public TimelineBinding Timeline { get; } = new TimelineBinding();
        public PatientsListBinding PatientsList { get; } = new PatientsListBinding();
        public SeePatientBinding SeePatient { get; } = new SeePatientBinding();
    }

    /// <summary>
    /// Whether the timeline shows its routine, add and share buttons.
    /// </summary>
    public class TimelineBinding : ReactiveObject
    {
        private bool showBtSequence = true, showBtAdd = true, showBtShare = true;
        public bool ShowBtSequence
        {
            get
            {
                return showBtSequence;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref showBtSequence, value);
            }
        }
        public bool ShowBtAdd
        {
            get
            {
                return showBtAdd;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref showBtAdd, value);
            }
        }
        public bool ShowBtShare
        {
            get
            {
                return showBtShare;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref showBtShare, value);
            }
        }
    }

    /// <summary>
    /// Whether the patients list shows its tabs and its add button.
    /// </summary>
    public class PatientsListBinding : ReactiveObject
    {
        private bool showTabs = true, showBtAdd = true;
        public bool ShowTabs
        {
            get
            {
                return showTabs;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref showTabs, value);
            }
        }
        public bool ShowBtAdd
        {
            get
            {
                return showBtAdd;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref showBtAdd, value);
            }
        }
    }

    /// <summary>
    /// Whether the patient's card and the patients list offer editing the patient.
    /// </summary>
    public class SeePatientBinding : ReactiveObject
    {
        private bool showBtEdit = true;
        public bool ShowBtEdit
        {
            get
            {
                return showBtEdit;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref showBtEdit, value);
            }
        }
    }
}
