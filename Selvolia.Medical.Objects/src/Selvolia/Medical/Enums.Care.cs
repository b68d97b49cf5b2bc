namespace Selvolia.Medical
{
    /// <summary>A person's sex as Patient holds it (IGender); Undefined leaves it to the social security number.</summary>
    public enum eGender { Undefined, Male, Female }

    /// <summary>Beneficiary quality codes of the Vitale card.</summary>
    public enum eBeneficiaryType
    {
        Insured = 0, Relative = 1, Spouse = 2, DivorcedSpouse = 3, Cohabitant = 4,
        SeparatedSpouse = 5, Child = 6, BeneficiaryOutsideArticle313 = 7, WidowedSpouse = 8, OtherDependant = 9
    }

    /// <summary>Whether a Patient is active, archived or deceased.</summary>
    public enum ePatientSituation { Active, Archived, Deceased }
    /// <summary>The kind of consent (DMP, data sharing, telemedicine) that a ConsentPatient records.</summary>
    public enum eConsent { Dmp, DataSharing, Telemedicine }
    /// <summary>Where a Prescription stands: in progress, completed or cancelled.</summary>
    public enum ePrescriptionState { InProgress, Completed, Canceled }
    /// <summary>Where a Treatment's care is given: at home, at the practice or both.</summary>
    public enum eCareLocationType { Home, Cabinet, Both }
    /// <summary>The unit of a Treatment's care duration (days, weeks, months, acts, appointments), which sets how its care dates move.</summary>
    public enum eCareDurationType { Unspecified, Days, Weeks, Months, Acts, Rdvs }
    /// <summary>The rhythm of a TreatmentInterval (every day, every n days, week days, calendar dates), worded by Treatment.GetRythmDescription.</summary>
    public enum eCareIntervalType { None, AllDays, IntervalInDays, WeekDays, CalendarDates }
    /// <summary>The delay of a reminder, held by a Treatment and by an Rdv's done and deleted reminders.</summary>
    public enum eReminderDelay { None, OneDay, OneWeek, TwoWeeks, OneMonth }
    /// <summary>The main kind of kilometres (plain, mountain, special) of a Locality.</summary>
    public enum eKilometerType { Plain, Mountain, Special }

    /// <summary>Where the patient of a Dsi stays: home, institution or hospital.</summary>
    public enum eDsiLocation { Home, Institution, Hospital }
    /// <summary>How autonomous the patient of a Dsi is in one area (hearing, mood, food...).</summary>
    public enum eDsiStateValue { NotAssessed, Autonomous, PartialHelp, TotalHelp }

    /// <summary>Where an Rdv (appointment) stands: planned, done or cancelled.</summary>
    public enum eRdvState { Planned, Done, Canceled }
    /// <summary>Whether an Rdv is a care appointment or a personal one.</summary>
    public enum eRdvType { Care, Personal }
    /// <summary>Where an Rdv's care is given (practice or home), which DeterminePlanningType reads to pick its planning slot.</summary>
    public enum eRdvCareLocationType { Cabinet, Home }
    /// <summary>Where an Rdv's care location comes from: none, the Rdv itself or its treatment.</summary>
    public enum eRdvCareLocationSource { None, Rdv, Treatment }
    /// <summary>Where an Rdv's zone comes from: none, the Rdv itself or its patient.</summary>
    public enum eRdvZoneSource { None, Rdv, Patient }
    /// <summary>Where an Rdv's practitioner comes from: none, the Rdv, the planning or a replacement.</summary>
    public enum eRdvHpSource { None, Rdv, Planning, Replacement }
    /// <summary>Whether the care of an RdvTreatmentCare is planned, done or not done.</summary>
    public enum eRdvTreatmentCareState { Planned, Done, NotDone }
    /// <summary>A Planning slot (morning, afternoon, evening, permanency), which DeterminePlanningType gives an appointment.</summary>
    public enum ePlanningType { Morning, Afternoon, Evening, Permanency }
    /// <summary>The step of the agenda, which ToMinutes turns into 15, 20 or 30 minutes.</summary>
    public enum eAgendaTimeSlot { FifteenMinutes, TwentyMinutes, ThirtyMinutes }
    /// <summary>Why an Absence is taken: holidays, sickness, training or other.</summary>
    public enum eAbsenceReason { Holidays, Sickness, Training, Other }
    /// <summary>Whether an Ngap code or an NgapRule is active.</summary>
    public enum eNgapState { Active, Inactive }
}
