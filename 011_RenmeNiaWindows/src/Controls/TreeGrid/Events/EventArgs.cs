using RenmeNia.Windows.Controls.TreeGrid;
using System;
using System.Collections.Generic;
using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Events
{
    /// <summary>
    /// Stores information about a <see cref="TreeGridNodeBoolChanged"/> event.
    /// </summary>
    public class TreeGridNodeBoolChangedEventArgs
    {
        public virtual HashSet<ITreeGridNode> ChangedToTrue { get; set; } = new HashSet<ITreeGridNode>();
        public virtual HashSet<ITreeGridNode> ChangedToFalse { get; set; } = new HashSet<ITreeGridNode>();

        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"), System.Diagnostics.DebuggerNonUserCode]
        public virtual void AddChanged(ITreeGridNode node, bool newValue)
        {
            oAddChanged(node, newValue);
        }

        private void oAddChanged(ITreeGridNode node, bool newValue)
        {
            if (newValue)
            {
                if (ChangedToFalse.Contains(node))
                {
                    ChangedToFalse.Remove(node);
                    return;
                }

                ChangedToTrue.Add(node);
                return;
            }

            if (ChangedToTrue.Contains(node))
            {
                ChangedToTrue.Remove(node);
                return;
            }

            ChangedToFalse.Add(node);
        }
    }

    /// <summary>
    /// Stores information about a <see cref="TreeGridNodeRoutedEvent"/> event.
    /// </summary>
    public class TreeGridNodeEventArgs : RoutedEventArgs
    {
        private ITreeGridNode _Node;
        /// <summary>
        /// Returns the node which event belongs to.
        /// </summary>
        public virtual ITreeGridNode Node 
        {
            get { return _Node; }
            set { _Node = value; }
        }

        public TreeGridNodeEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }
    }

    public class TreeGridSortPriorityChangedArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the old sortpriority.
        /// </summary>
        /// <value>The old sort priority.</value>
        public virtual List<TreeGridColumn> OldSortPriority { get; set; } = new List<TreeGridColumn>();
    }
}
