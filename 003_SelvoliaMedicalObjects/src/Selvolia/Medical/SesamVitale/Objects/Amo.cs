namespace Selvolia.Medical.SesamVitale.Objects
{
    public interface IRegimeCode
    {
        string RegimeCode { get; set; }
    }

    public interface ICaisseCode
    {
        string CaisseCode { get; set; }
    }

    public interface ICentreCode
    {
        string CentreCode { get; set; }
    }

    /// <summary>A compulsory insurance body, known by its regime, caisse and centre codes.</summary>
    public interface IAmo : IRegimeCode, ICaisseCode, ICentreCode
    {
    }

    public static class IAmoExtensions
    {
        /// <summary>Regime + caisse + centre ("01" + "751" + "0001"), or null when one of them is blank.</summary>
        public static string ToAmoCode(this IAmo _amo)
        {
            if (string.IsNullOrWhiteSpace(_amo.RegimeCode) || string.IsNullOrWhiteSpace(_amo.CaisseCode) || string.IsNullOrWhiteSpace(_amo.CentreCode))
                return null;
            return _amo.RegimeCode.Trim() + _amo.CaisseCode.Trim() + _amo.CentreCode.Trim();
        }
    }

    /// <summary>A convention type and secondary end point that give access to an AMC convention.</summary>
    public class AmcConventionAccessCriterion
    {
        public AmcConventionAccessCriterion(string _conventionType, string _secondaryEndPoint)
        {
            ConventionType = _conventionType;
            SecondaryEndPoint = _secondaryEndPoint;
        }

        public string ConventionType { get; private set; }

        public string SecondaryEndPoint { get; private set; }
    }
}
