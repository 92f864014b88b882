/*
 * Fills tree-grid nodes with their children only when a node is expanded. For a non-leaf node
 * without children it asks the server browser for the node's element and turns the result into
 * node data through the factory. The model and role for the query come from the context passed in.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Controls.ADClientAbleName;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Windows.Controls.TreeGrid;
using RenmeNia.Windows.Controls.TreeGrid.Handler;
using System.Collections.Generic;

namespace RenmeNia.Controls.TreeGridForADClientAble
{
    public class TreeGridFillAllChildrenHandlerForADClientAble : ITreeGridFillAllChildrenHandler
    {
        /// <summary>
        /// Defaults to the node-data factory but can be replaced before filling, for example by a
        /// subclass.
        /// </summary>
        private IADClientAbleNameItemFactoryForARG_XBrowserNodeRep _Factory;

        public virtual IADClientAbleNameItemFactoryForARG_XBrowserNodeRep Factory
        {
            set { _Factory = value; }
            get { return _Factory; }
        }

        private ITreeGrid _treeGrid;

        private IContextData Context;

        public TreeGridFillAllChildrenHandlerForADClientAble(ITreeGrid treegrid, IContextData context)
        {
            this._treeGrid = treegrid;
            Context = context;
            Factory = new TreeGridNodeDataForADClientAbleFactory();
        }

        /// <summary>
        /// Returns without changes for foreign node data, for leaf nodes, and for nodes that are
        /// already filled, so a node is queried once.
        /// </summary>
        void ITreeGridFillAllChildrenHandler.FillAllChildren(ITreeGridNode node, List<ITreeGridNode> allChildren)
        {
            TreeGridNodeDataForADClientAble data = node.Data as TreeGridNodeDataForADClientAble;
            if (data == null)
                return;
            if (node.IsLeaf)
                return;
            if (allChildren.Count != 0)
                return;
            // The node's element is the only open entry; an element that is not an ELElement makes
            // the cast throw.
            List<ELElement> openIds = new List<ELElement>() { (ELElement)data.RenameElement };
            ARG_XBrowserOut result = GetXBrowser(Context, openIds);
            openIds = null;
            // Each created item becomes both the source and the Data of its new child node.
            foreach (TreeGridNodeDataForADClientAble item in ADClientAbleNameItem.CreateList(result, null, Factory))
            {
                node.CreateChild(item).Data = item;
            }
        }

        /// <summary>
        /// No cached state, so there is nothing to reset.
        /// </summary>
        void ITreeGridFillAllChildrenHandler.Reset()
        {
        }

        /// <summary>
        /// 获取树
        /// </summary>
        /// <param name="context"> 上下文</param>
        /// <param name="openIds"> 打开的类</param> 
        /// <returns>树节点</returns>
        private static ARG_XBrowserOut GetXBrowser(IContextData context, List<ELElement> openIds)
        {
            // Queries from the model root with the given open elements, role and colour-label
            // option; the flags are passed positionally and their order must match the helper's
            // signature.
            return ADClientAbleHelper.GetXBrowser(
                context.Model,
                K_CLIENT_LOCATION.XLOC_STRUCT,
                K_TREE_FILLMODE.XPATH,
                true, true, false, false, false, true, true,
                false, false,
                GlobalOptions.ColourLabel,
                context.Role,
                context.Model.AsExcellenceModel.ModelRoot,
                null, openIds);
        }
    }
}
