using System.Collections.Generic;
using System.Linq;

namespace Selvolia
{
    /// <summary>MaxOrDefault and MinOrDefault, with which Asset bounds the period of its sale prorata.</summary>
    public static class EnumerableExtensions
    {
        #region Methods

        /// <summary>The largest value, or default(T) for an empty sequence.</summary>
        public static T MaxOrDefault<T>(this IEnumerable<T> _source)
        {
            return _source.Any() ? _source.Max() : default(T);
        }

        /// <summary>The smallest value, or default(T) for an empty sequence.</summary>
        public static T MinOrDefault<T>(this IEnumerable<T> _source)
        {
            return _source.Any() ? _source.Min() : default(T);
        }

        #endregion
    }
}
