using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RenmeNia.API.icw2elem;

namespace RenmeNia.Util.Public
{
    /// <summary>
    /// An ordered set of model elements (e.g. a selection); an element is held once.
    /// </summary>
    public class ElementSet : Collection<ELElement>
    {
        public ElementSet()
        {
        }

        public ElementSet(params ELElement[] elements)
        {
            AddRange(elements);
        }

        public ElementSet(IEnumerable<ELElement> elements)
        {
            AddRange(elements);
        }

        public static ElementSet FromList<T>(List<T> elements) where T : ELElement
        {
            return new ElementSet(elements);
        }

        public static ElementSet FromEnumerable<T>(IEnumerable<T> elements) where T : ELElement
        {
            return new ElementSet(elements);
        }

        /// <summary> true when both sets hold the same elements, in any order (null equals only null) </summary>
        public static bool IsEqual(ElementSet a, ElementSet b)
        {
            if (a == null || b == null)
                return a == b;
            return a.Count == b.Count && a.All(b.Contains);
        }

        public void AddRange(IEnumerable<ELElement> elements)
        {
            if (elements == null)
                return;
            foreach (var element in elements)
                Add(element);
        }

        protected override void InsertItem(int index, ELElement item)
        {
            if (item != null && !Contains(item))
                base.InsertItem(index, item);
        }
    }
}
