using System.Collections.Generic;

namespace RenmeNia.Util.Collections
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The only item; default when there is none or more than one.
        /// </summary>
        public static T ExactlyOneOrDefault<T>(this IEnumerable<T> items)
        {
            T result = default(T);
            int count = 0;
            foreach (T item in items)
            {
                if (++count > 1)
                {
                    return default(T);
                }
                result = item;
            }
            return result;
        }
    }
}
