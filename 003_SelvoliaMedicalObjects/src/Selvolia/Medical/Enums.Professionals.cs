namespace Selvolia.Medical
{
    /// <summary>Health-insurance speciality codes of health professionals (code spécialité).</summary>
    public enum eSpecialityCode
    {
        GeneralMedicine = 1,
        Nurse = 24
    }

    /// <summary>Practitioner category of the AMC convention and grouping tables (first key digit).</summary>
    public enum eCategoryCode { HealthProfessional = 1, HealthCentre = 2, Establishment = 3 }

    public enum eNationalIdentificationType { Adeli = 0, AdeliCabinet = 1, Finess = 3, Siren = 4, Siret = 5, RppsCabinet = 6, Rpps = 8 }
    public enum eHpSmartcardType { Cps = 0, Cpf = 1, Cpe = 2, Cpa = 3 }
    public enum ePracticeMode { Liberal, Salaried, Volunteer }
    public enum eExecutePracticeMode { Holder, Substitute, Collaborator }
    public enum eSubstituteInvoiceMode { HolderCard, OwnCard }
    public enum eSubstituteWithCpsSessionStatus { None, Opened, Closed }
    public enum eCodeRegion { Metropolitan, Antilles, Guyana, Reunion, Mayotte }
    public enum eOtpTypeCanal { Sms, Email }
    public enum eHadSsiadInvoicingMode { PerAct, Partial, Full }
    public enum eKindType { Mister, Madam, Miss, Doctor }
}
