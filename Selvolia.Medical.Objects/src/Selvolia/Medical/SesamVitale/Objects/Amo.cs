namespace Selvolia.Medical.SesamVitale.Objects
{
    /// <summary>An object that holds an AMO regime code, the first part of an IAmo's code.</summary>
    public interface IRegimeCode
    {
        #region Properties

        string RegimeCode { get; set; }

        #endregion
    }

    /// <summary>An object that holds an AMO caisse code, the second part of an IAmo's code.</summary>
    public interface ICaisseCode
    {
        #region Properties

        string CaisseCode { get; set; }

        #endregion
    }

    /// <summary>An object that holds an AMO centre code, the third part of an IAmo's code.</summary>
    public interface ICentreCode
    {
        #region Properties

        string CentreCode { get; set; }

        #endregion
    }

    /// <summary>A compulsory insurance body, known by its regime, caisse and centre codes.</summary>
    public interface IAmo : IRegimeCode, ICaisseCode, ICentreCode
    {
    }

    /// <summary>Builds the AMO code of an IAmo, which Amc.GetAmcs needs to find an insurer.</summary>
    public static class IAmoExtensions
    {
        #region Methods

        /// <summary>Regime + caisse + centre ("01" + "751" + "0001"), or null when one of them is blank.</summary>
        public static string ToAmoCode(this IAmo _amo)
        {
            if (string.IsNullOrWhiteSpace(_amo.RegimeCode) || string.IsNullOrWhiteSpace(_amo.CaisseCode) || string.IsNullOrWhiteSpace(_amo.CentreCode))
                return null;
            return _amo.RegimeCode.Trim() + _amo.CaisseCode.Trim() + _amo.CentreCode.Trim();
        }

        #endregion
    }

    /// <summary>A convention type and secondary end point that give access to an AMC convention.</summary>
    public class AmcConventionAccessCriterion
    {
        #region Constructors

        public AmcConventionAccessCriterion(string _conventionType, string _secondaryEndPoint)
        {
            ConventionType = _conventionType;
            SecondaryEndPoint = _secondaryEndPoint;
        }

        #endregion

        #region Properties

        public string ConventionType { get; private set; }

        public string SecondaryEndPoint { get; private set; }

        #endregion
    }
}
