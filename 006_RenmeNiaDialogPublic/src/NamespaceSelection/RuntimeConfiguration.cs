/*
 * Holds tree state for the dialog: the element to select in the tree and the list of checked
 * elements.
 */
using RenmeNia.API.icw2elem;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    internal class RuntimeConfiguration
    {
        /// <summary>
        /// Starts as an empty list so callers can add to it without a null check, and the Checked
        /// setter swaps in the caller's own list object.
        /// </summary>
        private List<ELElement> _Checked = new List<ELElement>();

        private ELElement _SelectInTree;

        internal virtual ELElement SelectInTree
        {
            get
            {
                return _SelectInTree;
            }

            set
            {
                _SelectInTree = value;
            }
        }

        internal virtual List<ELElement> Checked
        {
            get
            {
                return _Checked;
            }

            set
            {
                _Checked = value;
            }
        }
    }
}
