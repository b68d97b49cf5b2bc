namespace Selvolia.Medical
{
    public enum eInvoiceState { Created, Secured, Sent, Paid, Rejected, Canceled }
    public enum eInvoiceType { Standard, Cancellation }
    public enum eInvoicingFlowType { Electronic, Paper }
    public enum eAmcFlowType { None, Integrated, Separated }
    public enum eSecureType { SesamVitale, SesamWithoutVitale, Degraded, Paper }
    public enum eRiskType { Disease, Maternity, WorkAccident, FreeMedicalCare }
    public enum eAmoRightsDocumentType { None, VitaleCard, PaperCertificate, OnlineConsultation }
    public enum eWorkAccidentSupportType { None, Paper, Electronic }

    public enum eRightsSupportType { VitaleCard, PaperCertificate }
    public enum eAmcDataType { None, Mutual, CmuC, Ame }
    public enum eAmcPecResponseThirdPayingMode { None, Partial, Full }
    public enum eBeneficiaryAmoService { None, CoordinatedCare, Other }
    public enum eAmcManagementType { Unknown, NopFullmanaged, MultipleManaged, MultipleWithoutRole, Pac, AA, ST }
    public enum eCmuOrAmeType { CMU, CMUAMERegimeGeneral, CMUAMERegimeSpecial, CMUAMEMspwalchimie, CMUAMEMexwnoncadre, CMUAMEMSPW }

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

    public enum eFseDreState { Created, InLot, Sent, Acknowledged, Paid, Rejected }
    public enum eFseDreContentType { Fse, Dre }
    public enum eDreType { Initial, Cancellation }
    public enum eClientOs { Windows, Android, Ios }
    public enum eLotState { Created, Sent, Acknowledged, Rejected }
    public enum eFlowMessageType { Amo, Amc, Scor }

    public enum eSvRspType { Payment, Rejection, Warning }
    public enum eNatureUpFlow { Fse, Dre }
    public enum eNoemiePsStandardCode { Unknown, Noemie580 }
    public enum eSvMessageInType { Verification, Request, Change }
    public enum eMessageProcessing { None, Automatic, Manual, Ignored }
    public enum eSvMessageOutState { Created, Sent, Error }
    public enum eSvMessageInServiceCode { Acknowledgment, Information, Error }
    public enum eSvStandardizedFileType { Conventions, Groupings, Correspondences }

    public enum eScorPjType { Prescription, PaperCareSheet, Other }
    public enum eDocumentNature { Prescription, PaperCareSheet, Other }
    public enum eSendState { NotSent, Sent, Acknowledged, Rejected }
    public enum eInfoModeEnvoi { WithFseLot, Separate }
    public enum eHeaderDiagnosisCause { None, Format, Signature, Other }
    public enum eDocumentDiagnosisCause { None, Format, Unreadable, Other }
}
