/*
 * Filtering contract for select dialog nodes: an index from elements to their tree nodes, and
 * checks of whether a node, or only that node, is filtered, either plainly or within the tree.
 */
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.NamespaceSelection.InnovatorModel
{
    public interface INodeFilter
    {
        Dictionary<ELElement, InoClientTreeNode<ARG_NameAbleSelectDlgNode>> NodeIndex { get; }
        bool IsNodeFiltered(ARG_NameAbleSelectDlgNode node);
        bool IsThisNodeFiltered(ARG_NameAbleSelectDlgNode node);
        bool IsThisNodeFilteredInTree(ARG_NameAbleSelectDlgNode node);
        bool IsNodeFilteredInTree(ARG_NameAbleSelectDlgNode node);
    }
}
