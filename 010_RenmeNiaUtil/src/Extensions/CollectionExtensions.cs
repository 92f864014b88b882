using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RenmeNia.Util.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary> adds the items to the set </summary>
        public static void AddRange<T>(this ISet<T> set, IEnumerable<T> items)
        {
            foreach (var item in items)
                set.Add(item);
        }

        /// <summary> a new collection with the same items (a list bound to a control is then not changed under it) </summary>
        public static ObservableCollection<T> Clone<T>(this ObservableCollection<T> collection)
        {
            return new ObservableCollection<T>(collection);
        }
    }
}
