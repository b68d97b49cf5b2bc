namespace Selvolia.Medical
{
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

    public enum eAccountancyWritingMainType { Revenue, Expense, FinancialMovement, VariousOperation }
    public enum eAccountancyReportType { Revenue, Expense, TreasuryDiary, VariousOperationDiary, Ledger, Balance, ComparativeBalance }
    public enum eAccountancyTaxReturnReportType { None, Report2035, Report2036 }
    public enum eEditionAccountancyWritingType { All, RevenueOrExpense, Patrimonial }

    public enum eAccountType
    {
        BankTreasury, CashTreasury, CheckTreasury,
        OutOfAccountingCounterPart, OutOfAccountingTotalAssets, OutOfAccountingTotalShortTermGains, OutOfAccountingTotalShortTermLosses
    }

    public enum eAccountancyType { Treasury, Commitment }
    public enum eIntegrationMode { None, Manual, Automatic }
    public enum ePayerType { Patient, Amo, Amc, Prescriber, Other }
    public enum ePaymentMode { Cash, Check, BankTransfer, CreditCard, Other }
    public enum eAssetDepreciationMode { NoDepreciation, Straightline, Degressive }
    public enum eDepreciationType { Annual, Disposal }
    public enum eWritingMode { Cash, Check, BankTransfer, CreditCard }
    public enum eWritingTarget { Patient, Amo, Amc }
    public enum eWritingType { General, Auxiliary }
}
