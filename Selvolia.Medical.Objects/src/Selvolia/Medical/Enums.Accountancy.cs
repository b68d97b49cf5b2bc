namespace Selvolia.Medical
{
    /// <summary>The type of an accounting writing, held by AccountancyWriting and AccountancyWritingGuide and sorted into main types by eAccountancyWritingTypeHelper.</summary>
    public enum eAccountancyWritingType
    {
        Undefined,
        Inflow,
        Outflow,
        VariousOperation,
        CheckDeposit,
        CashDeposit,
        CashWithdrawal,
        BankTransfer,
        CreditCardInflowDeposit,
        CreditCardOutflowDeposit,
        OpeningBalanceSheet,
        OpeningCashInflowBalance,
        OpeningCashOutflowBalance,
        OpeningBankInflowBalance,
        OpeningBankOutflowBalance,
        OpeningBankInflow,
        OpeningBankOutflow,
        OpeningCheckInflow,
        PreviousYearBalanceSheet,
        PreviousYearCashInflowBalance,
        PreviousYearCashOutflowBalance,
        PreviousYearBankInflowBalance,
        PreviousYearBankOutflowBalance,
        PreviousYearBankInflow,
        PreviousYearBankOutflow,
        PreviousYearCheckInflow,
        PreviousYearCreditCardInflow,
        PreviousYearCreditCardOutflow
    }

    /// <summary>The main type (revenue, expense, financial movement, various operation) that eAccountancyWritingTypeHelper gives each writing type.</summary>
    public enum eAccountancyWritingMainType { Revenue, Expense, FinancialMovement, VariousOperation }
    /// <summary>An accounting report, whose writing types and account filters eAccountancyReportTypeHelper gives.</summary>
    public enum eAccountancyReportType { Revenue, Expense, TreasuryDiary, VariousOperationDiary, Ledger, Balance, ComparativeBalance }
    /// <summary>The tax return form (2035 or 2036) of an Accountancy, named by eAccountancyTaxReturnReportTypeHelper.</summary>
    public enum eAccountancyTaxReturnReportType { None, Report2035, Report2036 }
    /// <summary>Which writings an accounting edition lists, worded by eEditionAccountancyWritingTypeHelper.</summary>
    public enum eEditionAccountancyWritingType { All, RevenueOrExpense, Patrimonial }

    /// <summary>The kind of an account (treasury or out of accounting), sorted by eAccountTypeHelper.</summary>
    public enum eAccountType
    {
        BankTreasury, CashTreasury, CheckTreasury,
        OutOfAccountingCounterPart, OutOfAccountingTotalAssets, OutOfAccountingTotalShortTermGains, OutOfAccountingTotalShortTermLosses
    }

    /// <summary>Whether an Accountancy is kept on a treasury or a commitment basis.</summary>
    public enum eAccountancyType { Treasury, Commitment }
    /// <summary>The integration mode (none, manual or automatic) of an AccountancyHp.</summary>
    public enum eIntegrationMode { None, Manual, Automatic }
    /// <summary>Who pays an accounting writing (patient, AMO, AMC, prescriber, other), held by AccountancyWriting and AccountancyWritingGuide.</summary>
    public enum ePayerType { Patient, Amo, Amc, Prescriber, Other }
    /// <summary>How an accounting writing is paid (cash, check, transfer, card, other), held by AccountancyWriting and AccountancyWritingGuide.</summary>
    public enum ePaymentMode { Cash, Check, BankTransfer, CreditCard, Other }
    /// <summary>How an Asset is depreciated (not at all, straight-line or declining balance), which sets its depreciation schedule and sale prorata.</summary>
    public enum eAssetDepreciationMode { NoDepreciation, Straightline, Degressive }
    /// <summary>Whether an AssetDepreciation is a yearly one or the one of the asset's disposal.</summary>
    public enum eDepreciationType { Annual, Disposal }
    /// <summary>How a Writing is settled: cash, check, transfer or card.</summary>
    public enum eWritingMode { Cash, Check, BankTransfer, CreditCard }
    /// <summary>Whom a Writing, or an AccountancyWritingLine's invoice payment, is aimed at: patient, AMO or AMC.</summary>
    public enum eWritingTarget { Patient, Amo, Amc }
    /// <summary>Whether a WritingLine goes to a general or an auxiliary account.</summary>
    public enum eWritingType { General, Auxiliary }
}
