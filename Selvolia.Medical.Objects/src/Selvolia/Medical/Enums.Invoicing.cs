namespace Selvolia.Medical
{
    /// <summary>Where an Invoice stands, from created to paid, rejected or cancelled.</summary>
    public enum eInvoiceState { Created, Secured, Sent, Paid, Rejected, Canceled }
    /// <summary>Whether an Invoice is a standard one or a cancellation.</summary>
    public enum eInvoiceType { Standard, Cancellation }
    /// <summary>Whether an Invoice is sent electronically or on paper.</summary>
    public enum eInvoicingFlowType { Electronic, Paper }
    /// <summary>How an Invoice's AMC part is sent: none, integrated or separated.</summary>
    public enum eAmcFlowType { None, Integrated, Separated }
    /// <summary>How an Invoice or a Prescription is secured: SESAM-Vitale, without Vitale, degraded or paper.</summary>
    public enum eSecureType { SesamVitale, SesamWithoutVitale, Degraded, Paper }
    /// <summary>The insured risk (disease, maternity, work accident, free medical care) of an Invoice or a Prescription.</summary>
    public enum eRiskType { Disease, Maternity, WorkAccident, FreeMedicalCare }
    /// <summary>The document that proves the AMO rights of an Invoice or an AmoSupport.</summary>
    public enum eAmoRightsDocumentType { None, VitaleCard, PaperCertificate, OnlineConsultation }
    /// <summary>How a TreatmentWorkAccident was declared: not at all, on paper or electronically.</summary>
    public enum eWorkAccidentSupportType { None, Paper, Electronic }

    /// <summary>Where an AmcSupport's rights are read from (Vitale card or paper certificate), which Amc.GetAmcs checks.</summary>
    public enum eRightsSupportType { VitaleCard, PaperCertificate }
    /// <summary>The kind of complementary cover of an AmcSupport: mutual, CMU-C or AME.</summary>
    public enum eAmcDataType { None, Mutual, CmuC, Ame }
    /// <summary>The third-party payment mode (none, partial, full) of an AmcSupport's coverage answer.</summary>
    public enum eAmcPecResponseThirdPayingMode { None, Partial, Full }
    /// <summary>The AMO service code of a beneficiary, held by AmcSupport and VitaleBeneficiary.</summary>
    public enum eBeneficiaryAmoService { None, CoordinatedCare, Other }
    /// <summary>How an AmcSupport's insurer is managed, which decides how Amc.GetAmcs looks it up.</summary>
    public enum eAmcManagementType { Unknown, NopFullmanaged, MultipleManaged, MultipleWithoutRole, Pac, AA, ST }
    /// <summary>The CMU or AME scheme of an AmcSupport, from which Amc.GetAmcs takes a mutnum when there is none.</summary>
    public enum eCmuOrAmeType { CMU, CMUAMERegimeGeneral, CMUAMERegimeSpecial, CMUAMEMspwalchimie, CMUAMEMexwnoncadre, CMUAMEMSPW }

    /// <summary>The content type of an AmcSupport, from which Amc.GetAmcs takes a mutnum when neither the support nor its CMU type gives one.</summary>
    public enum eAmcSupportContentType
    {
        Undefined,
        TitreAccredOrgRegimeObElecOrganismeAMO,
        TitreAccredOrgRegimeObElecPrest,
        TitreAccredOrgRegimeObElecPRAC,
        TypDocLot1customerBilHospit,
        TypDocLot1customerBilClin,
        TypDocLot1customerBilMCO,
        TypDocLot1customerInvCheckSlip,
        TypDocLot1customerInvCheckSlipHospi,
        TypDocLot1customerInvCheckSlipHospiMCO
    }

    /// <summary>Where an FseDre stands, from created through lot, sent and acknowledged to paid or rejected.</summary>
    public enum eFseDreState { Created, InLot, Sent, Acknowledged, Paid, Rejected }
    /// <summary>Whether an FseDre is an FSE or a DRE.</summary>
    public enum eFseDreContentType { Fse, Dre }
    /// <summary>Whether an FseDre's DRE is an initial one or a cancellation.</summary>
    public enum eDreType { Initial, Cancellation }
    /// <summary>The operating system that created an FseDre.</summary>
    public enum eClientOs { Windows, Android, Ios }
    /// <summary>Where an FseDreLot stands: created, sent, acknowledged or rejected.</summary>
    public enum eLotState { Created, Sent, Acknowledged, Rejected }
    /// <summary>The flow (AMO, AMC or SCOR) of an FseDreLot.</summary>
    public enum eFlowMessageType { Amo, Amc, Scor }

    /// <summary>The kind of an SvRsp (SESAM-Vitale return): payment, rejection or warning.</summary>
    public enum eSvRspType { Payment, Rejection, Warning }
    /// <summary>Whether an SvRsp answers an FSE or a DRE.</summary>
    public enum eNatureUpFlow { Fse, Dre }
    /// <summary>The NOEMIE standard of an SvRsp.</summary>
    public enum eNoemiePsStandardCode { Unknown, Noemie580 }
    /// <summary>The type of an incoming SESAM-Vitale message (SvMessageIn).</summary>
    public enum eSvMessageInType { Verification, Request, Change }
    /// <summary>How an SvMessageIn is processed: none, automatic, manual or ignored.</summary>
    public enum eMessageProcessing { None, Automatic, Manual, Ignored }
    /// <summary>Where an outgoing SESAM-Vitale message (SvMessageOut) stands: created, sent or in error.</summary>
    public enum eSvMessageOutState { Created, Sent, Error }
    /// <summary>The service code (acknowledgment, information, error) of an SvMessageService.</summary>
    public enum eSvMessageInServiceCode { Acknowledgment, Information, Error }
    /// <summary>Which normed AMC table (conventions, groupings, correspondences) an SvStandardizedFileIn brings.</summary>
    public enum eSvStandardizedFileType { Conventions, Groupings, Correspondences }

    /// <summary>The kind of a ScorPj (SCOR attachment): prescription, paper care sheet or other.</summary>
    public enum eScorPjType { Prescription, PaperCareSheet, Other }
    /// <summary>The nature of a Ged document: prescription, paper care sheet or other.</summary>
    public enum eDocumentNature { Prescription, PaperCareSheet, Other }
    /// <summary>Whether a Ged document, a ScorPj or a LotScor is not sent, sent, acknowledged or rejected.</summary>
    public enum eSendState { NotSent, Sent, Acknowledged, Rejected }
    /// <summary>Whether a LotScor is sent with the FSE lot or separately.</summary>
    public enum eInfoModeEnvoi { WithFseLot, Separate }
    /// <summary>Why a LotScor's header was found faulty (format, signature, other).</summary>
    public enum eHeaderDiagnosisCause { None, Format, Signature, Other }
    /// <summary>Why a ScorPj was found faulty (format, unreadable, other).</summary>
    public enum eDocumentDiagnosisCause { None, Format, Unreadable, Other }
}
