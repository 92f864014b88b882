/*
 * Saves the selection as node keys before the rows are rebuilt and selects the matching shown
 * nodes afterwards. Keys come from the tree's NodeKeyHandler, so new node objects with the same
 * data are found again. The current item's key is kept too and restored separately. Clone copies
 * the key list, so a copy and its source remember their selections independently.
 */
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
    /// <summary>
    /// Remembers the selected nodes by their keys and selects the shown nodes with the same keys
    /// again, e.g. after the rows were rebuilt.
    /// </summary>
    public class TreeGridDefaultSelectionHandler : ITreeGridSelectionHandler
    {
        private readonly ITreeGrid _tree;
        private List<object> _selectedKeys = new List<object>();
        private object _currentKey;

        public TreeGridDefaultSelectionHandler(ITreeGrid tree)
        {
            _tree = tree;
        }

        public void RememberSelection()
        {
            // Replaces any earlier keys; non-node items in SelectedItems are dropped by OfType.
            _selectedKeys = _tree.SelectedItems.OfType<ITreeGridNode>().Select(n => _tree.NodeKeyHandler.GetKey(n)).ToList();
            _currentKey = _tree.CurrentItem != null ? _tree.NodeKeyHandler.GetKey(_tree.CurrentItem) : null;
        }

        public void RestoreSelection()
        {
            // With no remembered keys neither the selection nor the current item is touched.
            if (_selectedKeys.Count == 0)
                return;
            var byKey = new Dictionary<object, ITreeGridNode>();
            foreach (ITreeGridNode node in _tree.ShownNodes)
            {
                object key = _tree.NodeKeyHandler.GetKey(node);
                // Null keys are skipped, and when two shown nodes share a key the first in row
                // order wins.
                if (key != null && !byKey.ContainsKey(key))
                    byKey.Add(key, node);
            }
            // Kept in the order of the remembered keys; keys without a shown node are dropped, and
            // if none remain the current selection stays as it is.
            var nodes = _selectedKeys.Where(k => k != null && byKey.ContainsKey(k)).Select(k => byKey[k]).ToList();
            if (nodes.Count == 0)
                return;
            // The tree's IsUpdatingSelectedItems is true while the selection is cleared and
            // rebuilt; the finally block ensures the counter goes down again.
            _tree.BeginUpdateSelectedItems();
            try
            {
                _tree.SelectedItems.Clear();
                // In single mode only the first found node is selected.
                if (_tree.SelectionMode == System.Windows.Controls.SelectionMode.Single)
                    _tree.SelectedItem = nodes[0];
                else
                    foreach (ITreeGridNode node in nodes)
                        _tree.SelectedItems.Add(node);
            }
            finally
            {
                _tree.EndUpdateSelectedItems();
            }
            // The current item is restored even when it is not among the selected nodes.
            if (_currentKey != null && byKey.TryGetValue(_currentKey, out ITreeGridNode current))
                _tree.CurrentItem = current;
        }

        public void Reset()
        {
            _selectedKeys.Clear();
            _currentKey = null;
        }

        public object Clone()
        {
            var clone = (TreeGridDefaultSelectionHandler)MemberwiseClone();
            clone._selectedKeys = new List<object>(_selectedKeys);
            return clone;
        }
    }
}
