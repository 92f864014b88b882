using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Controls.ADClientAbleName;
using RenmeNia.Windows.Controls.TreeGrid;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace RenmeNia.Controls.TreeGridForADClientAble
{
    public class TreeGridNodeDataForADClientAble : ADClientAbleNameItem
    {

        private bool _IsLeaf;

        public virtual bool IsLeaf
        {
            set { _IsLeaf = value; }
            get { return _IsLeaf; }
        }

        private string _Type;

        public virtual string Type
        {
            set { _Type = value; }
            get { return _Type; }
        }

        private DateTime _Created;

        public virtual DateTime Created
        {
            set { _Created = value; }
            get { return _Created; }
        }

        private DateTime _Changed;

        public virtual DateTime Changed
        {
            set { _Changed = value; }
            get { return _Changed; }
        }

        private string _Path;

        public virtual string Path
        {
            set { _Path = value; }
            get { return _Path; }
        }

        /// <summary>
        /// This method returns the root node of the TreeGridNodeDataForADClientAble tree.
        /// </summary>
        /// <param name="rootElement">The root element for the native tree creation.</param>
        /// <param name="treegrid">The TreeGrid with which this method is associated</param>
        /// <param name="context"> 上下文</param>
        /// <returns>Return value.</returns>
        [GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public static new ITreeGridRootNode CreateRootNode(ADClientAble rootElement, ITreeGrid treegrid, IContextData context)
        {
            return sCreateRootNode(rootElement, treegrid, context);
        }

        public Visibility LabelVisibility
        {
            set;
            get;
        }
        public Visibility NotificationVisibility
        {
            set;
            get;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (!obj.GetType().Equals(GetType())) { return false; }
            TreeGridNodeDataForADClientAble myobj = obj as TreeGridNodeDataForADClientAble;
            if (RenameElement == null || myobj.RenameElement == null) { return false; }
            return RenameElement.Equals(myobj.RenameElement);
        }

        public override int GetHashCode()
        {
            if (RenameElement == null) { return 0; }
            return RenameElement.GetHashCode();
        }

        /// <summary>
        /// This method returns an ITreeGridNode object who's root type is a TreeGridNodeDataForADClientAble.
        /// </summary>
        /// <param name="rootElement">The root element for the native tree creation.</param>
        /// <param name="tree">The TreeGrid with which this method is associated</param>
        /// <param name="context"> 上下文</param>
        /// <returns>Return value.</returns>
        private static ITreeGridRootNode sCreateRootNode(ADClientAble rootElement, ITreeGrid tree, IContextData context)
        {
            TreeGridRootNode node = new TreeGridRootNode(tree);
            node.IsLeaf = false;
            node.FillAllChildrenHandler = new TreeGridFillAllChildrenHandlerForADClientAble(tree, context);
            node.InitNode += new RenmeNia.Windows.Controls.TreeGrid.Events.TreeGridNodeEventHandler(result_InitNode);
            TreeGridNodeDataForADClientAble rootElementData = new TreeGridNodeDataForADClientAble();
            rootElementData.RenameElement = rootElement;
            node.Data = rootElementData;
            return node;
        }

        private static void result_InitNode(object sender, RenmeNia.Windows.Controls.TreeGrid.Events.TreeGridNodeEventArgs args)
        {
            ITreeGridNode initNode = args.Node;
            initNode.IsLeaf = (initNode.Data as TreeGridNodeDataForADClientAble).IsLeaf;
        }

        public override void SetNamePathType(List<ARG_XTextRep> value)
        {
            foreach (ARG_XTextRep item in value)
            {
                if (item.KText == K_TEXT_REP.X)
                {
                    SeqText = new List<ARG_XTextRep>() { item };
                }
                else if (item.KText == K_TEXT_REP.PATH)
                {
                    Path = item.StrText;
                }
                else if (item.KText == K_TEXT_REP.TYPE)
                {
                    Type = item.StrText;
                }
            }
        }
    }
}
