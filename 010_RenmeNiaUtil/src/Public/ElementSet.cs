using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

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

        public static ElementSet FromList<T>(List<T> elements)
        {
            return new ElementSet(elements?.Cast<ELElement>());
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

        public ElementSet Copy()
        {
            return new ElementSet(this);
        }

        /// <summary> the only element of the set; null when it holds none or several </summary>
        public ADClientAble GetSingleElement()
        {
            return Count == 1 ? this[0] as ADClientAble : null;
        }

        public List<T> ToList<T>()
        {
            return this.Cast<T>().ToList();
        }

        /// <summary> true when the set holds at least one of the elements </summary>
        public bool Overlaps(IEnumerable<ELElement> elements)
        {
            return elements.Any(Contains);
        }

        /// <summary> removes the elements from the set </summary>
        public void ExceptWith(IEnumerable<ELElement> elements)
        {
            foreach (var element in elements)
                Remove(element);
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
