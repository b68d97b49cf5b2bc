using System;
using System.Collections.Generic;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Builds the lists the views bind to; the platform's binder subclasses it.
    /// </summary>
    public class Binder
    {
        public AppReactiveList<T> BuildReactiveList<T>(IEnumerable<T> _items, Action<T> _onClick)
        {
            return new AppReactiveList<T>(_items, _onClick);
        }
    }
}
