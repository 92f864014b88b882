/*
 * Supplies a HashSet of elements, so duplicates collapse and order is not kept.
 */
using RenmeNia.API.icw2elem;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.NamespaceSelection.InnovatorModel
{
    public interface ISelectElementControlForcedElements
    {
        HashSet<ELElement> GetElements();
    }
}
