/*
 * Builds the French label for an edition writing type.
 */
namespace Selvolia.Medical.Objects
{
  public static class eEditionAccountancyWritingTypeHelper
  {
    public static string ToText(eEditionAccountancyWritingType _type, bool _isRevenue)
    {
      // _isRevenue only picks "Recettes" or "Dépenses". All with true gives "Recettes et
      // patrimoniaux", and Patrimonial ignores the flag.
      var recetteOuPaiement = _isRevenue ? "Recettes" : "Dépenses";
      switch (_type)
      {
        case eEditionAccountancyWritingType.All:
          return $"{recetteOuPaiement} et patrimoniaux";
        case eEditionAccountancyWritingType.Patrimonial:
          return "Patrimoniaux";
        case eEditionAccountancyWritingType.RevenueOrExpense:
          return recetteOuPaiement;
        default:
          throw new InvalidEnumException<eEditionAccountancyWritingType>(_type);
      }
    }
  }
}
