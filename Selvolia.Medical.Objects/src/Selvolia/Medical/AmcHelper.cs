using System.Linq;
using System.Text.RegularExpressions;
using Selvolia.Medical.SesamVitale.Objects;

namespace Selvolia.Medical
{
    /// <summary>Normalises the AMC codes, mutnums, convention types and secondary end points before they are compared.</summary>
    public static class AmcHelper
    {
        #region Fields

        internal const int MutnumLength = 8;
        internal const int SecondaryEndPointLength = 9;

        #endregion

        #region Methods

        /// <summary>Trimmed and upper-cased; null when blank, or when made only of zeros unless _onlyZeroAllowed.</summary>
        public static string FormatAmcCode(string _amcCode, bool _onlyZeroAllowed = false)
        {
            return FormatCode(_amcCode, _onlyZeroAllowed);
        }

        /// <summary>Same rules as FormatAmcCode; '?' wildcards are kept.</summary>
        public static string FormatMutnum(string _mutnum, bool _onlyZeroAllowed = false)
        {
            return FormatCode(_mutnum, _onlyZeroAllowed);
        }

        /// <summary>Trimmed and upper-cased ("ro " gives "RO"); null when blank.</summary>
        public static string FormatConventionType(string _conventionType)
        {
            return _conventionType.NullOrTrim()?.ToUpperInvariant();
        }

        /// <summary>
        /// Trimmed and upper-cased; null when blank. Outside full AMC management the end point is
        /// an AMO routing code, so a shorter numeric one is zero-padded on the left to 9 digits.
        /// </summary>
        public static string FormatSecondaryEndPoint(string _secondaryEndPoint, eAmcManagementType _managementType)
        {
            string secondaryEndPoint = _secondaryEndPoint.NullOrTrim()?.ToUpperInvariant();
            if (secondaryEndPoint != null && _managementType != eAmcManagementType.NopFullmanaged && secondaryEndPoint.All(char.IsDigit))
                secondaryEndPoint = secondaryEndPoint.PadLeft(SecondaryEndPointLength, '0');
            return secondaryEndPoint;
        }

        /// <summary>
        /// The AMO routing code regime + caisse + centre, as AmoSupport.GetSecondaryEndPoint builds
        /// it: in regime "02" a caisse whose third character is '5' takes '1' there.
        /// </summary>
        public static string BuildSingleManagementSecondaryEndPoint(IAmo _amo)
        {
            string caisse = _amo.CaisseCode;
            if (_amo.RegimeCode == "02" && caisse.Length >= 3 && caisse[2] == '5')
                caisse = caisse.Substring(0, 2) + "1";
            return _amo.RegimeCode + caisse + _amo.CentreCode;
        }

        /// <summary>The mutnum that matches any mutnum: eight '?'.</summary>
        public static string BuildPureGenericMutnum()
        {
            return new string('?', MutnumLength);
        }

        /// <summary>True for a numeric AMC code with at most eight significant digits, which can then stand as a mutnum.</summary>
        public static bool IsAmcCodeAsMutnum(string _amcCode)
        {
            string code = _amcCode.NullOrTrim();
            return code != null && code.All(char.IsDigit) && code.TrimStart('0').Length is > 0 and <= MutnumLength;
        }

        /// <summary>The significant digits of the AMC code, zero-padded on the left to eight ("0075500017" gives "75500017").</summary>
        public static string BuildAmcCodeAsMutnum(string _amcCode)
        {
            return _amcCode.Trim().TrimStart('0').PadLeft(MutnumLength, '0');
        }

        /// <summary>A whole-string match in which each '?' stands for any one character ("12??" matches "1234", not "12345").</summary>
        public static Regex BuildRegex(string _pattern)
        {
            return new Regex("^" + Regex.Escape(_pattern).Replace(@"\?", ".") + "$");
        }

        private static string FormatCode(string _code, bool _onlyZeroAllowed)
        {
            string code = _code.NullOrTrim()?.ToUpperInvariant();
            if (code != null && !_onlyZeroAllowed && code.All(c => c == '0'))
                return null;
            return code;
        }

        #endregion
    }
}
