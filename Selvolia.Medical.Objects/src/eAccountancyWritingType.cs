/*
 * Classifies accountancy writings in two directions. One helper goes from a main type (revenue,
 * expense, financial movement, various operation) to its French name or to its detailed writing
 * types. The other goes from a detailed type back to its main type and builds a French label for
 * it. GetMainTypeText depends on GetMainType, so a new writing type has to be added to both
 * switches, or it throws InvalidEnumException.
 */
namespace Selvolia.Medical.Objects
{
  public static class eAccountancyWritingMainTypeHelper
  {
    /// <summary>
    /// Retourne le nom sans préoposition. Ex: "dépense", "recette", etc.
    /// </summary>
    /// <param name="_mainType"></param>
    /// <returns></returns>
    public static string GetName(eAccountancyWritingMainType _mainType)
    {
      // Gives lower-case singular nouns with no preposition, e.g. Revenue gives "recette".
      switch (_mainType)
      {
        case eAccountancyWritingMainType.Revenue:
          return "recette";
        case eAccountancyWritingMainType.Expense:
          return "dépense";
        case eAccountancyWritingMainType.FinancialMovement:
          return "mouvement financier";
        case eAccountancyWritingMainType.VariousOperation:
          return "opération diverse";
        default:
          throw new InvalidEnumException<eAccountancyWritingMainType>(_mainType);
      }
    }

    /// <summary>
    /// Each call returns a fresh array, so callers can change it without affecting other callers.
    /// </summary>
    public static eAccountancyWritingType[] GetAccountancyWritingTypes(eAccountancyWritingMainType _mainType)
    {
      switch (_mainType)
      {
        case eAccountancyWritingMainType.Revenue:
          return new[]
            {
              eAccountancyWritingType.Inflow,
              eAccountancyWritingType.OpeningCashInflowBalance,
              eAccountancyWritingType.OpeningBankInflowBalance,
              eAccountancyWritingType.OpeningBankInflow,
              eAccountancyWritingType.OpeningCheckInflow,
              eAccountancyWritingType.PreviousYearCashInflowBalance,
              eAccountancyWritingType.PreviousYearBankInflowBalance,
              eAccountancyWritingType.PreviousYearBankInflow,
              eAccountancyWritingType.PreviousYearCheckInflow,
			  eAccountancyWritingType.PreviousYearCreditCardInflow,
            };
        case eAccountancyWritingMainType.Expense:
          return new[]
            {
              eAccountancyWritingType.Outflow,
              eAccountancyWritingType.OpeningCashOutflowBalance,
              eAccountancyWritingType.OpeningBankOutflowBalance,
              eAccountancyWritingType.OpeningBankOutflow,
              eAccountancyWritingType.PreviousYearCashOutflowBalance,
              eAccountancyWritingType.PreviousYearBankOutflowBalance,
              eAccountancyWritingType.PreviousYearBankOutflow,
			  eAccountancyWritingType.PreviousYearCreditCardOutflow,
            };
        // Balance-sheet writings, both opening and previous year, are grouped with various
        // operations.
        case eAccountancyWritingMainType.VariousOperation:
          return new[]{
            eAccountancyWritingType.VariousOperation,
            eAccountancyWritingType.OpeningBalanceSheet,
            eAccountancyWritingType.PreviousYearBalanceSheet};
        case eAccountancyWritingMainType.FinancialMovement:
          return new[]{
            eAccountancyWritingType.CashDeposit,
            eAccountancyWritingType.CashWithdrawal,
            eAccountancyWritingType.CheckDeposit,
            eAccountancyWritingType.CreditCardInflowDeposit,
            eAccountancyWritingType.CreditCardOutflowDeposit,
            eAccountancyWritingType.BankTransfer};
        default:
          throw new InvalidEnumException<eAccountancyWritingMainType>(_mainType);
      }
    }
  }

  public static class eAccountancyWritingTypeHelper
  {
    public static eAccountancyWritingMainType GetMainType(eAccountancyWritingType _type)
    {
      switch (_type)
      {
        case eAccountancyWritingType.Inflow:
        case eAccountancyWritingType.OpeningCashInflowBalance:
        case eAccountancyWritingType.OpeningBankInflowBalance:
        case eAccountancyWritingType.OpeningBankInflow:
        case eAccountancyWritingType.OpeningCheckInflow:
        case eAccountancyWritingType.PreviousYearCashInflowBalance:
        case eAccountancyWritingType.PreviousYearBankInflowBalance:
        case eAccountancyWritingType.PreviousYearBankInflow:
        case eAccountancyWritingType.PreviousYearCheckInflow:
		case eAccountancyWritingType.PreviousYearCreditCardInflow:

          return eAccountancyWritingMainType.Revenue;
        case eAccountancyWritingType.Outflow:
        case eAccountancyWritingType.OpeningCashOutflowBalance:
        case eAccountancyWritingType.OpeningBankOutflowBalance:
        case eAccountancyWritingType.OpeningBankOutflow:
        case eAccountancyWritingType.PreviousYearCashOutflowBalance:
        case eAccountancyWritingType.PreviousYearBankOutflowBalance:
        case eAccountancyWritingType.PreviousYearBankOutflow:
		case eAccountancyWritingType.PreviousYearCreditCardOutflow:
          return eAccountancyWritingMainType.Expense;
        // Undefined is mapped to financial movement here but is not in the FinancialMovement list
        // above. Every listed type round-trips, but Undefined appears only in this direction.
        case eAccountancyWritingType.Undefined:
        case eAccountancyWritingType.CheckDeposit:
        case eAccountancyWritingType.CashDeposit:
        case eAccountancyWritingType.BankTransfer:
		case eAccountancyWritingType.CreditCardInflowDeposit:
		case eAccountancyWritingType.CreditCardOutflowDeposit:
		case eAccountancyWritingType.CashWithdrawal:
          return eAccountancyWritingMainType.FinancialMovement;
        case eAccountancyWritingType.VariousOperation:
        case eAccountancyWritingType.OpeningBalanceSheet:
        case eAccountancyWritingType.PreviousYearBalanceSheet:
          return eAccountancyWritingMainType.VariousOperation;
        default:
          throw new InvalidEnumException<eAccountancyWritingType>(_type);
      }
    }

    /// <summary>
    /// Retourne un texte de type "de recette"
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public static string GetMainTypeText(eAccountancyWritingType _type, bool _withPreposition, bool _withStrong)
    {
      // The main type is resolved first, so an unknown writing type throws from GetMainType before
      // any text is built.
      eAccountancyWritingMainType mainType = GetMainType(_type);
      switch (mainType)
      {
        case eAccountancyWritingMainType.Revenue:
          return (_withPreposition ? "de " : "") + FormatText("recette", _withStrong);
        case eAccountancyWritingMainType.Expense:
          return (_withPreposition ? "de " : "") + FormatText("dépense", _withStrong);
        case eAccountancyWritingMainType.FinancialMovement:
          return (_withPreposition ? "de " : "") + FormatText("mouvement financier", _withStrong);
        case eAccountancyWritingMainType.VariousOperation:
          // "d'" replaces "de " because "opération" starts with a vowel. VariousOperation with
          // both flags gives "d'<strong>opération diverse</strong>", while Inflow gives "de
          // <strong>recette</strong>".
          return (_withPreposition ? "d'" : "") + FormatText("opération diverse", _withStrong);
        default:
          throw new InvalidEnumException<eAccountancyWritingMainType>(mainType);
      }
    }

    /// <summary>
    /// Only the noun is wrapped in HTML strong tags, never the preposition.
    /// </summary>
    private static string FormatText(string text, bool _withStrong) => _withStrong ? "<strong>" + text + "</strong>" : text;
  }
}
