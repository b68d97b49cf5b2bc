using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Mobile.Common.Core.DataAccess.Remote
{
    /// <summary>
    /// Helps the sync split the items it sends into requests.
    /// </summary>
    public static class NetworkHelper
    {
        /// <summary>
        /// How many requests send the items, _numberPerRequest at a time (250 by 100 make 3).
        /// </summary>
        public static int GetNumberOfRequests<T>(IEnumerable<T> _items, int _numberPerRequest)
        {
            return (_items.Count() + _numberPerRequest - 1) / _numberPerRequest;
        }
    }
}
