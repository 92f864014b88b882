using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RenmeNia.Util.Extensions
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Adds the items at the end, one change notice each.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
                collection.Add(item);
        }
    }
}
