namespace Selvolia.Dmp.Contract
{
    public enum eHpDefaultAccountType { Fees, Bank, Cash, Check }
}
