using System;
using System.Globalization;

namespace Selvolia.Tests.Objects
{
    /// <summary>Runs a call in a given culture (fr-FR for the library's French texts), then restores the test's culture.</summary>
    static class InCulture
    {
        public static T Run<T>(Func<T> _call, string _name = "fr-FR")
        {
            CultureInfo previous = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(_name);
            try
            {
                return _call();
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }
    }
}
