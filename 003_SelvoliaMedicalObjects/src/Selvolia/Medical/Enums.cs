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

    public enum eMediaState { Created, Synchronized, Deleted }
    public enum eMediaPurpose { Document, Photo, Signature }
    public enum eDocFormat { Unknown, Pdf, Jpeg, Png, Tiff, Text }
    public enum eParameterType { Application, Structure, Hp, User }
    public enum eSmtpMode { None, Ssl, StartTls }
}
