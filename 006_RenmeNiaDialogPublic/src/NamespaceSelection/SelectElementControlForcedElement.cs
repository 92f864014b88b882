using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.Dialog.Public.NamespaceSelection.InnovatorModel;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    /// <summary>
    /// One element the selection control selects at start, in the given area (the list unless
    /// told otherwise).
    /// </summary>
    public class SelectElementControlForcedElement : SelectElementControlForced, ISelectElementControlForcedElements
    {
        private readonly ELElement _element;

        public SelectElementControlForcedElement(ELElement element)
            : this(SelectElementControlArea.List, element)
        {
        }

        public SelectElementControlForcedElement(SelectElementControlArea area, ELElement element)
            : base(area)
        {
            _element = element;
        }

        public HashSet<ELElement> GetElements()
        {
            var result = new HashSet<ELElement>();
            if (_element != null)
            {
                result.Add(_element);
            }
            return result;
        }
    }
}
