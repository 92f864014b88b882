/*
 * Keeps a tree node's children in order and keeps each child's Parent and Index in step with its
 * place in the list. Every insert, remove, replace and clear goes through the overridden
 * Collection hooks, so Parent and Index stay consistent with the list.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;

namespace RenmeNia.Controls.ExtTreeView
{
    public class NodeCollection : Collection<TreeNode>
    {
        public TreeNode Owner { get; set; }

        #region Constructor
        public NodeCollection(TreeNode owner)
        {
            this.Owner = owner;
        }
        #endregion

        #region OnClear, OnInsert, OnRemove, OnSet

         /// <summary>
         /// Removes from the end one at a time so each node passes through RemoveItem and gets its
         /// Parent and Index reset.
         /// </summary>
         protected override void ClearItems()
        {
            while (this.Count != 0)
                this.RemoveAt(this.Count - 1);
        }

        protected override void InsertItem(int index, TreeNode item)
        {
            if (item == null) { throw new ArgumentNullException("item"); }
            // A node that already belongs to Owner is ignored, so it is never added twice or moved
            // within the list.
            if (item.Parent != this.Owner)
            {
                if (item.Parent != null)
                {
                    // Detaches the node from its previous parent's Children collection first.
                    item.Parent.Children.Remove(item);
                }
                item.Parent = this.Owner;
                item.Index = index;
                // Later siblings move up by one; inserting at 1 into three nodes turns their
                // indexes 0,1,2 into 0,2,3.
                for (int i = index; i < this.Count; i++)
                {
                    this[i].Index++;
                }
                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            TreeNode node = this[index];
            node.Parent = null;
            node.Index = -1;
            // Later siblings move down by one to close the gap.
            for (int i = index + 1; i < this.Count; i++)
            {
                this[i].Index--;
            }
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, TreeNode item)
        {
            if (item == null) { throw new ArgumentNullException("item"); }
            // Replacement is a removal followed by an insert, so both sets of Parent and Index
            // updates apply.
            this.RemoveAt(index);
            this.InsertItem(index, item);
        }

        #endregion OnClear, OnInsert, OnRemove, OnSet

    }
}
