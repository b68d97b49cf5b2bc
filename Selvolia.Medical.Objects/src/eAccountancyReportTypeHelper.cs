using System;
using System.Linq;

namespace Selvolia.Medical.Objects
{
  public static class eAccountancyReportTypeHelper
  {
    /// <summary>
    /// REPORTS.ACCOUNTANCY filtré explicitement par le type d'écriture
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public static eAccountancyWritingType[] GetAccountancyWritingTypeForReport(this eAccountancyReportType _type)
    {
      // Maps a report to the writing types it reads. Ledger, Balance and ComparativeBalance are
      // not handled here and throw.
      switch (_type)
      {
        case eAccountancyReportType.Revenue:
          return eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.Revenue);
        case eAccountancyReportType.Expense:
          return eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.Expense);
        case eAccountancyReportType.VariousOperationDiary:
          return eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.VariousOperation);
        // Built from every enum value, so new writing types show up in the treasury diary
        // automatically unless they belong to the various-operation group. Undefined is included.
        case eAccountancyReportType.TreasuryDiary:
          // Toutes les écritures sauf des OD
          return (from t in (eAccountancyWritingType[])Enum.GetValues(typeof(eAccountancyWritingType))
                  where !eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.VariousOperation).Contains(t)
                  select t).ToArray();
        default:
          throw new InvalidEnumException<eAccountancyReportType>(_type);
      }
    }

    /// <summary>
    /// Q1 L'option de filtrage par compte est elle possible de façon récurrente, pour chaque lecture d'écriture ?
    /// Donne les reports susceptibles d'avoir des filtres sur les comptes (si le filtre est actif)
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public static bool IsAccountFilterable(this eAccountancyReportType _type)
    {
      // Every report type except various-operation diaries accepts an account filter.
      switch (_type)
      {
        case eAccountancyReportType.Revenue:
        case eAccountancyReportType.Expense:
        case eAccountancyReportType.TreasuryDiary:
        case eAccountancyReportType.Ledger:
        case eAccountancyReportType.Balance:
        case eAccountancyReportType.ComparativeBalance:
          return true;
        case eAccountancyReportType.VariousOperationDiary:
          return false;
        default:
          throw new InvalidEnumException<eAccountancyReportType>(_type);
      }
    }

    /// <summary>
    /// Q2 L'option de filtrage par compte sur le niveau de "breakdown" (de la ventilation) est elle
    /// possible en fonction du type de breakdown choisi ?
    /// (". . ." car le type specific de filtre dépend aussi du type de breakdown)
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public static bool? CanFilterByAccountOnBreakdown(this eAccountancyReportType _type)
    {
      // Returns null for Ledger, where the answer depends on the chosen account type.
      switch (_type)
      {
        case eAccountancyReportType.Revenue:
        case eAccountancyReportType.Expense:
        case eAccountancyReportType.Balance:
        case eAccountancyReportType.ComparativeBalance:
          return true;
        case eAccountancyReportType.TreasuryDiary:
          return false;
        case eAccountancyReportType.Ledger:
          // ciblé pour un compte lorsque chosen account type = TM|TO|RE|TC|EC|TR
          return null;
        case eAccountancyReportType.VariousOperationDiary:
          // Callers must check IsAccountFilterable first, because this throws for
          // various-operation diaries.
          throw new Exception("On ne doit pas pouvoir filtrer les OD par comptes");
        default:
          throw new InvalidEnumException<eAccountancyReportType>(_type);
      }
    }

    /// <summary>
    /// Retourne vrai si le code comptable est forcement renseigné lors du la saisie des filtres.
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public static bool NeedFirstLineAccountNumber(this eAccountancyReportType _type)
    {
      // Balance and ComparativeBalance are not listed and throw.
      switch (_type)
      {
        case eAccountancyReportType.Revenue:
        case eAccountancyReportType.Expense:
        case eAccountancyReportType.TreasuryDiary:
          return false;
        case eAccountancyReportType.Ledger:
        case eAccountancyReportType.VariousOperationDiary:
          return true;
        default:
          throw new InvalidEnumException<eAccountancyReportType>(_type);
      }
    }
  }
}
