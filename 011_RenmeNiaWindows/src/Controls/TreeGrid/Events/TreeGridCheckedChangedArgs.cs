using System;
using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.TreeGrid.Events
{
    /// <summary>
    /// The nodes whose IsChecked or ChildrenChecked value changed during one batch of check
    /// changes, each with the value it had before the batch.
    /// </summary>
    public class TreeGridCheckedChangedArgs : EventArgs
    {
        public Dictionary<ITreeGridNode, bool?> IsCheckedList { get; } = new Dictionary<ITreeGridNode, bool?>();

        public Dictionary<ITreeGridNode, bool?> ChildrenCheckedList { get; } = new Dictionary<ITreeGridNode, bool?>();
    }

    /// <summary>
    /// The nodes whose IsChecked value changed during one batch of check changes, each with the
    /// value it had before the batch.
    /// </summary>
    public class TreeGridIsCheckedChangedArgs : EventArgs
    {
        public Dictionary<ITreeGridNode, bool?> IsCheckedList { get; } = new Dictionary<ITreeGridNode, bool?>();
    }
}
