namespace Selvolia.Medical
{
    /// <summary>One member per entity class.</summary>
    public enum eMedicalType
    {
        Absence, Account, Accountancy, AccountancyHp, AccountancyUserRight, AccountancyWriting,
        AccountancyWritingGuide, AccountancyWritingLine, AccountancyWritingLineGuide, Accounting, Amc,
        AmcConvention, AmcCorrespondence, AmcGrouping, AmcSupport, AmcSupportFormula, Amo, AmoSupport,
        Asset, AssetDepreciation, BalSv, BalSvHp, BankAccountStatement, ConsentPatient, Deposit, Dsi,
        DsiPlanning, FiscalYear, FiscalYearAccount, FiscalYearRevenueCreationHp,
        FiscalYearRevenueCreationHpDefaultAccount, FseDre, FseDreLot, Ged, Hp, HpExecute, HpSmartcard,
        HpSmartcardContext, Invoice, InvoiceItem, Locality, LotFile, LotScor, Media, Ngap, NgapArticle,
        NgapCouple, NgapRule, Oct, OctSubscription, Parameter, PathologyHistory, Patient, Planning,
        Prescriber, Prescription, Rdv, RdvAssociation, RdvTreatmentCare, Replacement, ScorPj, Structure,
        SvAnr, SvArl, SvFileIn, SvMessageIn, SvMessageOut, SvMessageService, SvRsp, SvStandardizedFileIn,
        SvTrustTransmitter, SvTrustTransmitterHP, Tla, TlaHp, Treatment, TreatmentCare,
        TreatmentCareAgreement, TreatmentInterval, TreatmentWorkAccident, Vitale, VitaleAmc,
        VitaleAmoRight, VitaleBeneficiary, VitaleBeneficiaryRuf, VitaleCoverage, VitaleFamilyAmoService,
        VitaleMutual, VitaleMutualRight, VitaleWorkAccident, WithoutNgapTreatmentCareInfo, Writing,
        WritingLine, Zone
    }

    /// <summary>Where a Media stands: created, synchronised or deleted.</summary>
    public enum eMediaState { Created, Synchronized, Deleted }
    /// <summary>What a Media is for: document, photo or signature.</summary>
    public enum eMediaPurpose { Document, Photo, Signature }
    /// <summary>The file format of a Media, which eDocFormatHelper reads from its extension.</summary>
    public enum eDocFormat { Unknown, Pdf, Jpeg, Png, Tiff, Text }
    /// <summary>The scope of a Parameter: application, structure, practitioner or user.</summary>
    public enum eParameterType { Application, Structure, Hp, User }
    /// <summary>The SMTP security mode (none, SSL, STARTTLS) of a BalSv.</summary>
    public enum eSmtpMode { None, Ssl, StartTls }
}
