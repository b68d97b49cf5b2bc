namespace Selvolia.Medical
{
    /// <summary>Health-insurance speciality codes of health professionals (code spécialité).</summary>
    public enum eSpecialityCode
    {
        GeneralMedicine = 1,
        Anesthesiology = 2,
        Cardiology = 3,
        GeneralSurgery = 4,
        Dermatology = 5,
        Radiology = 6,
        GynecologyObstetrics = 7,
        Gastroenterology = 8,
        InternalMedicine = 9,
        Neurosurgery = 10,
        Otorhinolaryngology = 11,
        Pediatrics = 12,
        Pneumology = 13,
        Rheumatology = 14,
        Ophthalmology = 15,
        Urology = 16,
        Neuropsychiatry = 17,
        Stomatology = 18,
        DentalSurgery = 19,
        MedicalResuscitation = 20,
        Midwife = 21,
        GeneralMedicineSpecialistDiploma = 22,
        GeneralMedicineSpecialistOrder = 23,
        Nurse = 24,
        Physiotherapist = 26,
        Podiatrist = 27,
        SpeechTherapist = 28,
        Orthoptist = 29,
        MedicalLaboratory = 30,
        PhysicalMedicine = 31,
        Neurology = 32,
        Psychiatry = 33,
        Geriatrics = 34,
        Nephrology = 35,
        DentalSurgeryOrthodontics = 36,
        PathologicalAnatomy = 37,
        MedicalBiologist = 38,
        PolyvalentLaboratory = 39,
        PathologyLaboratory = 40,
        OrthopedicSurgery = 41,
        Endocrinology = 42,
        PediatricSurgery = 43,
        MaxillofacialSurgery = 44,
        MaxillofacialSurgeryStomatology = 45,
        PlasticSurgery = 46,
        ThoracicCardiovascularSurgery = 47,
        VascularSurgery = 48,
        VisceralSurgery = 49,
        Pharmacist = 50,
        MutualistPharmacist = 51,
        DentalSurgeryOralSurgery = 53,
        DentalSurgeryOralMedicine = 54,
        SupplierCompany = 60,
        SupplierCraftsman = 61,
        SupplierAssociation = 62,
        Orthotist = 63,
        Optician = 64,
        HearingAidSpecialist = 65,
        Epithesist = 66,
        PodoOrthotist = 67,
        Orthoprosthetist = 68,
        OralSurgery = 69,
        MedicalGynecology = 70,
        Hematology = 71,
        NuclearMedicine = 72,
        MedicalOncology = 73,
        RadiotherapyOncology = 74,
        ChildPsychiatry = 75,
        Radiotherapy = 76,
        Obstetrics = 77,
        MedicalGenetics = 78,
        ObstetricsMedicalGynecology = 79,
        PublicHealth = 80,
        InfectiousDiseases = 81,
        ForensicMedicine = 82,
        EmergencyMedicine = 83,
        VascularMedicine = 84,
        Allergology = 85,
        AdvancedPracticeNurse = 86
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
