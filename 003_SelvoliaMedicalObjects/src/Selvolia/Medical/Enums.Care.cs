namespace Selvolia.Medical
{
    public enum eGender { Undefined, Male, Female }

    /// <summary>Beneficiary quality codes of the Vitale card.</summary>
    public enum eBeneficiaryType
    {
        Insured = 0, Relative = 1, Spouse = 2, DivorcedSpouse = 3, Cohabitant = 4,
        SeparatedSpouse = 5, Child = 6, BeneficiaryOutsideArticle313 = 7, WidowedSpouse = 8, OtherDependant = 9
    }

    public enum ePatientSituation { Active, Archived, Deceased }
    public enum eConsent { Dmp, DataSharing, Telemedicine }
    public enum ePrescriptionState { InProgress, Completed, Canceled }
    public enum eCareLocationType { Home, Cabinet, Both }
    public enum eCareDurationType { Unspecified, Days, Weeks, Months, Acts, Rdvs }
    public enum eCareIntervalType { None, AllDays, IntervalInDays, WeekDays, CalendarDates }
    public enum eReminderDelay { None, OneDay, OneWeek, TwoWeeks, OneMonth }
    public enum eKilometerType { Plain, Mountain, Special }

    public enum eDsiLocation { Home, Institution, Hospital }
    public enum eDsiStateValue { NotAssessed, Autonomous, PartialHelp, TotalHelp }

    public enum eRdvState { Planned, Done, Canceled }
    public enum eRdvType { Care, Personal }
    public enum eRdvCareLocationType { Cabinet, Home }
    public enum eRdvCareLocationSource { None, Rdv, Treatment }
    public enum eRdvZoneSource { None, Rdv, Patient }
    public enum eRdvHpSource { None, Rdv, Planning, Replacement }
    public enum eRdvTreatmentCareState { Planned, Done, NotDone }
    public enum ePlanningType { Morning, Afternoon, Evening, Permanency }
    public enum eAgendaTimeSlot { FifteenMinutes, TwentyMinutes, ThirtyMinutes }
    public enum eAbsenceReason { Holidays, Sickness, Training, Other }
    public enum eNgapState { Active, Inactive }
}
