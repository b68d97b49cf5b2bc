/*
 * Answers two membership questions about eAccountType values by looking them up in fixed private
 * arrays. Any value not listed in an array yields false.
 */
using System.Linq;

namespace Selvolia.Medical.Objects
{
  public static class eAccountTypeHelper
  {
    #region Constantes privées

    /// <summary>
    /// Order does not matter: Contains scans these few entries one by one.
    /// </summary>
    private static readonly eAccountType[] OutOfAccountancyAccountTypes =
      {
        eAccountType.OutOfAccountingCounterPart,
        eAccountType.OutOfAccountingTotalAssets,
        eAccountType.OutOfAccountingTotalShortTermGains,
        eAccountType.OutOfAccountingTotalShortTermLosses
      };

    private static readonly eAccountType[] TransferableTreasuryAccountTypes =
      {
        eAccountType.BankTreasury,
        eAccountType.CashTreasury,
        eAccountType.CheckTreasury
      };

    #endregion Constantes privées

    #region Méthodes

    public static bool IsOutOfAccountancyAccountType(eAccountType _accountType)
    {
      return OutOfAccountancyAccountTypes.Contains(_accountType);
    }

    public static bool IsTransferableTreasuryAccountType(eAccountType _accountType)
    {
      return TransferableTreasuryAccountTypes.Contains(_accountType);
    }

    #endregion Méthodes
  }
}
