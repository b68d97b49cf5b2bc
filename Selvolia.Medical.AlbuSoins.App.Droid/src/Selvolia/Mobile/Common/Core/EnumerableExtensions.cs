using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Extensions on sequences: an action on each item, the items joined, the first item of each key.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> _items, Action<T> _action)
        {
            foreach (var item in _items)
            {
                _action(item);
            }
        }

        /// <summary>
        /// The items joined by the separator, each written with the format ("'{0}'") when given.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> _items, string _separator, string _format = null)
        {
            return string.Join(_separator, _items.Select(i => _format == null ? i?.ToString() : string.Format(_format, i)));
        }

        /// <summary>
        /// The first item of each key, in order.
        /// </summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> _items, Func<T, TKey> _keySelector)
        {
            var keys = new HashSet<TKey>();
            foreach (var item in _items)
            {
                if (keys.Add(_keySelector(item)))
                {
                    yield return item;
                }
            }
        }
    }
}
