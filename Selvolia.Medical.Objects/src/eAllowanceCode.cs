/*
 * Holds allowance codes as string constants and answers yes/no questions about them. Every check
 * uses exact, case-sensitive string equality, so "bsa" or a null code matches nothing and returns
 * false.
 */
using System.Linq;

namespace Selvolia.Medical.Objects
{
  public static class eAllowanceCode
  {
    #region Méthodes

    public static bool IsAmxCode(string _allowanceCode)
    {
      return _allowanceCode == AMX;
    }

    public static bool IsBSXCode(string _allowanceCode)
    {
      return _allowanceCode == BSA || _allowanceCode == BSB || _allowanceCode == BSC;
    }

    public static bool IsIfiCode(string _allowanceCode)
    {
      return _allowanceCode == IFI;
    }

    /// <summary>
    /// Returns false for any code, so the night and public-holiday checks built on it allow every
    /// code.
    /// </summary>
    private static bool IsFixedIncreaseForbidden(string _allowanceCode)
    {
      return false;
    }

	public static bool IsNightIncreaseForbidden(string _allowanceCode)
    {
      return IsFixedIncreaseForbidden(_allowanceCode);
    }

    public static bool IsPublicHolidayIncreaseForbidden(string _allowanceCode)
    {
      return IsFixedIncreaseForbidden(_allowanceCode);
    }

    public static bool IsTravelAllowanceForbidden(string _allowanceCode)
    {
      // Travel allowance is refused for exactly the three codes BSA, BSB and BSC.
      return IsBSXCode(_allowanceCode);
    }

    public static bool IsRemoteInspection(string _allowanceCode)
    {
      // A new array is built on each call. TLS counts as remote inspection but is left out of
      // IsTllOrTld.
      return new[]
      {
        TLD, TLL, TLS
      }.Contains(_allowanceCode);
    }

    public static bool IsTllOrTld(string _allowanceCode)
    {
      return new[]
      {
        TLD, TLL
      }.Contains(_allowanceCode);
    }
    #endregion Méthodes

    #region Constantes publiques

    public const string BSA = "BSA";
    public const string BSB = "BSB";
    public const string BSC = "BSC";
    public const string AMX = "AMX";
    public const string IFA = "IFA";
    public const string IFI = "IFI";
    public const string MIE = "MIE";
    public const string TLS = "TLS";
    public const string TLL = "TLL";
    public const string TLD = "TLD";
    public const string PSTL = "PSTL";
    public const string SSI1 = "SSI1";
    public const string SSI2 = "SSI2";
    public const string NUR1 = "NUR1";
    public const string NUR2 = "NUR2";

    #endregion Constantes publiques
  }
}
