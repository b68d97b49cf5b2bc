/*
 * Holds the agreement-type codes and turns each into a French label. The empty string is a valid
 * value meaning neither. Any other string, including null, reaches the default branch and throws
 * InvalidOperationException.
 */
namespace Selvolia.Medical.Objects
{
  public static class eAmcNormedTableAgreementType
  {
    public const string None = "";
    public const string OffThirdPaying = "H";
    public const string ThirdPaying = "T";

    public static string ToText(string _value)
    {
      switch (_value)
      {
        case ThirdPaying:
          return "Tiers-payant";
        case OffThirdPaying:
          return "Hors Tiers-Payant";
        case None:
          return "ni Tiers-payant, ni Hors Tiers-Payant";
        default:
          throw new System.InvalidOperationException("La valeur " + _value + " ne fait pas partie de eAmcNormedTableAgreementType");
      }
    }
  }
}
