using System.Collections.Generic;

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
    }
}
