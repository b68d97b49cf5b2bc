namespace Selvolia.Dmp.Contract
{
    /// <summary>The kind of a practitioner's default account (fees, bank, cash, check), held by FiscalYearRevenueCreationHpDefaultAccount.</summary>
    public enum eHpDefaultAccountType { Fees, Bank, Cash, Check }
}
