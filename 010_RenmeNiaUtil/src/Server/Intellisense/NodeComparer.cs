/*
 * Treats two completion items as equal when their Oh objects are equal, or, when both lack one,
 * when their display texts are equal. Items without Oh all hash to 0, which keeps items with equal
 * display texts in the same hash bucket.
 */
using System.Collections.Generic;

namespace RenmeNia.Util.Server.Intellisense
{
    public class NodeComparer : IEqualityComparer<AutoCompleteBoxItem>
    {
        public bool Equals(AutoCompleteBoxItem x, AutoCompleteBoxItem y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x is null || y is null)
                return false;
            if (x.Oh != null)
                return x.Oh.Equals(y.Oh);
            if (y.Oh != null)
                return y.Oh.Equals(x.Oh);

            return x.DisplayText.Equals(y.DisplayText);
        }

        public int GetHashCode(AutoCompleteBoxItem node)
        {
            if (node is null)
                return 0;
            if (node.Oh != null)
                return node.Oh.GetHashCode();
            return 0;
        }
    }
}
