/*
 * Turns a tax-return report type into its short form number. None maps to "", and any value
 * outside the three cases throws InvalidEnumException.
 */
namespace Selvolia.Medical.Objects
{
  public static class eAccountancyTaxReturnReportTypeHelper
  {
    public static string ToReportShortName(eAccountancyTaxReturnReportType _taxReturnReportType)
    {
      switch (_taxReturnReportType)
      {
        case eAccountancyTaxReturnReportType.None:
          return "";
        case eAccountancyTaxReturnReportType.Report2035:
          return "2035";
        case eAccountancyTaxReturnReportType.Report2036:
          return "2036";
        default:
          throw new InvalidEnumException<eAccountancyTaxReturnReportType>(_taxReturnReportType);
      }
    }
  }
}
