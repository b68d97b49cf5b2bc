using System.Linq;

namespace Selvolia.Medical
{
    /// <summary>Completes a seven-digit mutnum with its check digit, for Amc.GetAmcs.</summary>
    public static class eMutnumHelper
    {
        #region Methods

        /// <summary>
        /// A mutnum is seven digits and a Luhn check digit ("7550001" + "7"). A seven-digit mutnum
        /// gets its check digit appended; any other value is returned unchanged.
        /// </summary>
        public static string ToStandardMutnum(string _mutnum)
        {
            if (_mutnum == null || _mutnum.Length != 7 || !_mutnum.All(char.IsDigit))
                return _mutnum;
            int sum = 0;
            for (int i = 0; i < 7; i++)
            {
                // From the right, the first digit and every second one after it are doubled.
                int digit = (_mutnum[6 - i] - '0') * (i % 2 == 0 ? 2 : 1);
                sum += digit > 9 ? digit - 9 : digit;
            }
            return _mutnum + (10 - sum % 10) % 10;
        }

        #endregion
    }
}
