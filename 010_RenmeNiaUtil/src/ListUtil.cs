using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.Util
{
    public static class ListUtil
    {
        /// <summary> the items that are of type T, in their order </summary>
        public static List<T> Filter<T>(IEnumerable items)
        {
            return items?.OfType<T>().ToList() ?? new List<T>();
        }
    }
}
