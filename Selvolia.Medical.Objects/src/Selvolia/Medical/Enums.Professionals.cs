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

    /// <summary>The kind of national identifier (ADELI, FINESS, SIREN, SIRET, RPPS...) of an Hp or an HpSmartcard.</summary>
    public enum eNationalIdentificationType { Adeli = 0, AdeliCabinet = 1, Finess = 3, Siren = 4, Siret = 5, RppsCabinet = 6, Rpps = 8 }
    /// <summary>The kind of an HpSmartcard: CPS, CPF, CPE or CPA.</summary>
    public enum eHpSmartcardType { Cps = 0, Cpf = 1, Cpe = 2, Cpa = 3 }
    /// <summary>How an Hp or a Prescriber practises: liberal, salaried or volunteer.</summary>
    public enum ePracticeMode { Liberal, Salaried, Volunteer }
    /// <summary>Whether an Hp works as holder, substitute or collaborator.</summary>
    public enum eExecutePracticeMode { Holder, Substitute, Collaborator }
    /// <summary>Whether a substitute Hp invoices with the holder's card or an own card.</summary>
    public enum eSubstituteInvoiceMode { HolderCard, OwnCard }
    /// <summary>The state of a substitute's CPS session on an HpExecute.</summary>
    public enum eSubstituteWithCpsSessionStatus { None, Opened, Closed }
    /// <summary>The region (metropolitan France or an overseas one) of an Hp.</summary>
    public enum eCodeRegion { Metropolitan, Antilles, Guyana, Reunion, Mayotte }
    /// <summary>How an Hp receives the one-time password of its secure mail: SMS or email.</summary>
    public enum eOtpTypeCanal { Sms, Email }
    /// <summary>The HAD/SSIAD invoicing mode (per act, partial, full) of a Prescriber.</summary>
    public enum eHadSsiadInvoicingMode { PerAct, Partial, Full }
    /// <summary>The title (Mr, Mrs, Miss, Dr) of an Hp, a Patient or an Accountancy.</summary>
    public enum eKindType { Mister, Madam, Miss, Doctor }
}
